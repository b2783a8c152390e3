namespace PropellerDebug
{
    class CompList
    {
        /* these values depend on the compiler to extract debug lists from parallax .bst file */
        public static string linosep = "@";
        public static string objmsep = "::";
        public static string mlinsep = "#";
        /// <summary>
        /// The four list numbers are indexes and must stay distinct.
        /// </summary>
        public static int FUNCTION_LIST = 0;
        public static int LINE_NO_LIST = 1;
        public static int IASM_LIST = 2;
        public static int FUN_LOCAL_LIST = 3;
    }
}
