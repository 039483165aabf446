namespace HRMS
{
    // Direction strings for Database.dbParameter
    public static class DBParam
    {
        public const string In = "In";
        public const string Out = "Out";
    }
}
