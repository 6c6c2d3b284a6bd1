namespace QuariRel
{
    /// <summary>
    /// The job one run does, read from the input INI's interface_type.
    /// </summary>
    public enum InterfaceType
    {
        pay_sell = 0,
        pay_scan_qrcode = 1,
        pay_scan_barcode = 2,
        pay_open_qrcode = 3,
        pay_transcancel = 4,
        only_pay = 5
    }
}
