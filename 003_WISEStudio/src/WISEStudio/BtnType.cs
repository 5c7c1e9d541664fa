/*
 * Names three button sets plus a wait state, valued 0 to 3.
 */
using System.Windows.Forms;
using Advantech.Adam;
using Advantech.Common;

namespace WISEStudio
{
    public enum BtnType
    {
        BtnOk,
        BtnOkCancel,
        BtnYesNo,
        Wait
    }
}
