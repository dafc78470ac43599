namespace TALTANOR.Viewer.XMLCodesViewer
{
    /// <summary>
    /// The shop header passed on the command line: whether to print it, and the eleven shop fields.
    /// </summary>
    public class ShopInfo
    {
        public bool PrintShopHeader { get; set; }
        public string ShopName { get; set; }
        public string ShopAddress1 { get; set; }
        public string ShopAddress2 { get; set; }
        public string ShopCity { get; set; }
        public string ShopStateProvince { get; set; }
        public string ShopZipPostalCode { get; set; }
        public string ShopPhone1 { get; set; }
        public string ShopPhone2 { get; set; }
        public string ShopMessage1 { get; set; }
        public string ShopMessage2 { get; set; }
        public string ShopMessage3 { get; set; }
    }
}
