/*
 * Declares an enum of three user levels named root, admin and user.
 */
namespace Advantech.AdamForm
{
    public enum AdamNetUserType
    {
        root, admin, user
    }
}
