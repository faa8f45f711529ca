/*
 * Pairs a database name with its description for the selection list.
 */
namespace ZaltaTo
{
    class listDB
    {
        public string DBName = "";
        public string DBDesc = "";
    }
}
