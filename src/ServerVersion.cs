/*
 * Returns a fixed service version string and an empty minimum parent version.
 */
namespace ZaltaTo
{
    public class ServerVersion
    {
        public string ServiceVersion()
        {
            return "20250916";
        }
        public string MinParentVersion()
        {
            return "";
        }
    }
}
