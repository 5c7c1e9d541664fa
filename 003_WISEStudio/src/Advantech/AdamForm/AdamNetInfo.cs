namespace Advantech.AdamForm
{
    /// <summary>
    /// The login a module's web page is opened with, kept per row beside the search list: the
    /// account type, its password and the module's MAC bytes.
    /// </summary>
    public class AdamNetInfo
    {
        public AdamNetUserType UserType;
        public string Password;
        public byte[] Mac;
    }
}
