namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for accounts receivable
    /// </summary>
    public class AccountReceivableApiConfig
    {
        private const string Base = "api/accountreceivable/";

        public string GetDetails => Base + "getdetails";
        public string GetByRange => Base + "getbyrange?from={0}&count={1}";
    }
}
