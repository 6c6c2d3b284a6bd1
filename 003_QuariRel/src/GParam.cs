namespace QuariRel
{
    /// <summary>
    /// Values shared by the forms of one run: the names of the files exchanged with the till (all
    /// in the program folder), their full paths, and the input values that are not on payinfo.
    /// </summary>
    public static class GParam
    {
        public static string argsStr = string.Empty;

        /// <summary>
        /// Section of QuariRel.ini, of the result INI's check value and of the pending-order INI.
        /// </summary>
        public static string IniSectionName = "QuariRel";

        public static string InputIniName = "wxpay_input.ini";
        public static string InputIniFullName = string.Empty;

        public static string ResultIniName = "wxpay_result.ini";
        public static string ResultIniFullName = string.Empty;

        public static string InputTXTName = "wxpay_input.txt";
        public static string InputTXTFullName = string.Empty;
        public static string InputTXTcontent = string.Empty;

        public static string LastQueryOrderIni = "wxpay_lastquery.ini";
        public static string LastQueryOrderIniFname = string.Empty;

        public static string gen_qrcode_img = "1";

        public static string _payWayName = "微信";

        public static int RandomNoLen = 2;

        public static int interface_type = 0;

        public static bool use_app_exit = false;
    }
}
