// Stand-in for the device library's module-family enum (namespace Advantech.Adam): the members
// the tree names. Nothing in the tree relies on their numbers.
namespace Advantech.Adam
{
    public enum AdamType
    {
        Adam5000TCP,
        Adam6000,
        AdamModbus,
        APAX5000
    }
}
