namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for e-invoices
    /// </summary>
    public class EInvoiceApiConfig
    {
        private const string Base = "api/einvoice/";

        public string GetByRange => Base + "getbyrange?from={0}&count={1}";
    }
}
