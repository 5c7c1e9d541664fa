/*
 * Lists outcomes a password or connection attempt can report, from success to cancellation or
 * refusal.
 */
using Advantech.Common;
using System.Windows.Forms;

namespace Advantech.AdamForm
{
    #region Enums
    public enum PasswordResult
    {
        PasswordOK,
        PasswordInvalid,
        ConnectFail,
        PasswordCancel,
        ReachedMaxConnections,
        PasswordNeedVerify
    }
    #endregion

   
 
}
