/*
 * Numbers the five main node kinds 0 to 4 by declaration order, so reordering changes their
 * values.
 */
using System.Windows.Forms;
using MetroFramework.Controls;
using MetroFramework.Forms;
using Advantech.Common;
using MaterialSkin.Controls;
using MaterialSkin;
using Advantech.AdamForm;

namespace WISEStudio
{
    public enum MainNodeID
    {
        SerialNode,
        EthernetNode,
        FavoriteNode,
        Adam5510Node,
        Adam2000Node
    };
}
