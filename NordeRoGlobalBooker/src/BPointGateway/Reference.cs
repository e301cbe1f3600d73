namespace NordeRo.GlobalBooker.BPointGateway {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:Eve")]
    public class Txn {
        
        private PaymentType paymentTypeField;
        
        private TxnType txnTypeField;
        
        private string billerCodeField;
        
        private string merchantReferenceField;
        
        private string cRN1Field;
        
        private string cRN2Field;
        
        private string cRN3Field;
        
        private int amountField;
        
        private int amountSurchargeField;
        
        private string cardNumberField;
        
        private string expiryDateField;
        
        private string cVCField;
        
        private string originalTxnNumberField;
        
        private string responseCodeField;
        
        private string acquirerResponseCodeField;
        
        private string authorisationResultField;
        
        private string transactionNumberField;
        
        private string receiptNumberField;
        
        private string authoriseIdField;
        
        private string settlementDateField;
        
        private string maskedCardNumberField;
        
        private string cardTypeField;
        
        private System.DateTime processedDateField;
        
        public PaymentType PaymentType {
            get {
                return this.paymentTypeField;
            }
            set {
                this.paymentTypeField = value;
            }
        }
        
        public TxnType TxnType {
            get {
                return this.txnTypeField;
            }
            set {
                this.txnTypeField = value;
            }
        }
        
        public string BillerCode {
            get {
                return this.billerCodeField;
            }
            set {
                this.billerCodeField = value;
            }
        }
        
        public string MerchantReference {
            get {
                return this.merchantReferenceField;
            }
            set {
                this.merchantReferenceField = value;
            }
        }
        
        public string CRN1 {
            get {
                return this.cRN1Field;
            }
            set {
                this.cRN1Field = value;
            }
        }
        
        public string CRN2 {
            get {
                return this.cRN2Field;
            }
            set {
                this.cRN2Field = value;
            }
        }
        
        public string CRN3 {
            get {
                return this.cRN3Field;
            }
            set {
                this.cRN3Field = value;
            }
        }
        
        public int Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        public int AmountSurcharge {
            get {
                return this.amountSurchargeField;
            }
            set {
                this.amountSurchargeField = value;
            }
        }
        
        public string CardNumber {
            get {
                return this.cardNumberField;
            }
            set {
                this.cardNumberField = value;
            }
        }
        
        public string ExpiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
            }
        }
        
        public string CVC {
            get {
                return this.cVCField;
            }
            set {
                this.cVCField = value;
            }
        }
        
        public string OriginalTxnNumber {
            get {
                return this.originalTxnNumberField;
            }
            set {
                this.originalTxnNumberField = value;
            }
        }
        
        public string ResponseCode {
            get {
                return this.responseCodeField;
            }
            set {
                this.responseCodeField = value;
            }
        }
        
        public string AcquirerResponseCode {
            get {
                return this.acquirerResponseCodeField;
            }
            set {
                this.acquirerResponseCodeField = value;
            }
        }
        
        public string AuthorisationResult {
            get {
                return this.authorisationResultField;
            }
            set {
                this.authorisationResultField = value;
            }
        }
        
        public string TransactionNumber {
            get {
                return this.transactionNumberField;
            }
            set {
                this.transactionNumberField = value;
            }
        }
        
        public string ReceiptNumber {
            get {
                return this.receiptNumberField;
            }
            set {
                this.receiptNumberField = value;
            }
        }
        
        public string AuthoriseId {
            get {
                return this.authoriseIdField;
            }
            set {
                this.authoriseIdField = value;
            }
        }
        
        public string SettlementDate {
            get {
                return this.settlementDateField;
            }
            set {
                this.settlementDateField = value;
            }
        }
        
        public string MaskedCardNumber {
            get {
                return this.maskedCardNumberField;
            }
            set {
                this.maskedCardNumberField = value;
            }
        }
        
        public string CardType {
            get {
                return this.cardTypeField;
            }
            set {
                this.cardTypeField = value;
            }
        }
        
        public System.DateTime ProcessedDate {
            get {
                return this.processedDateField;
            }
            set {
                this.processedDateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:Eve")]
    public class TxnSearch {
        
        private string merchantNumberField;
        
        private PaymentType paymentTypeField;
        
        private TxnType txnTypeField;
        
        private int numOfHoursField;
        
        private System.DateTime fromDateField;
        
        private System.DateTime toDateField;
        
        private string receiptNumberField;
        
        private string merchantReferenceField;
        
        private string cRN1Field;
        
        private string cRN2Field;
        
        private string cRN3Field;
        
        private int amountField;
        
        private string maskedCardNumberField;
        
        private string expiryDateField;
        
        private string responseCodeField;
        
        private string acquirerResponseCodeField;
        
        private string transactionNumberField;
        
        private string authoriseIdField;
        
        private string settlementDateField;
        
        private string cardTypeField;
        
        private string billerCodeField;
        
        private SearchOrder searchOrderField;
        
        public string MerchantNumber {
            get {
                return this.merchantNumberField;
            }
            set {
                this.merchantNumberField = value;
            }
        }
        
        public PaymentType PaymentType {
            get {
                return this.paymentTypeField;
            }
            set {
                this.paymentTypeField = value;
            }
        }
        
        public TxnType TxnType {
            get {
                return this.txnTypeField;
            }
            set {
                this.txnTypeField = value;
            }
        }
        
        public int NumOfHours {
            get {
                return this.numOfHoursField;
            }
            set {
                this.numOfHoursField = value;
            }
        }
        
        public System.DateTime FromDate {
            get {
                return this.fromDateField;
            }
            set {
                this.fromDateField = value;
            }
        }
        
        public System.DateTime ToDate {
            get {
                return this.toDateField;
            }
            set {
                this.toDateField = value;
            }
        }
        
        public string ReceiptNumber {
            get {
                return this.receiptNumberField;
            }
            set {
                this.receiptNumberField = value;
            }
        }
        
        public string MerchantReference {
            get {
                return this.merchantReferenceField;
            }
            set {
                this.merchantReferenceField = value;
            }
        }
        
        public string CRN1 {
            get {
                return this.cRN1Field;
            }
            set {
                this.cRN1Field = value;
            }
        }
        
        public string CRN2 {
            get {
                return this.cRN2Field;
            }
            set {
                this.cRN2Field = value;
            }
        }
        
        public string CRN3 {
            get {
                return this.cRN3Field;
            }
            set {
                this.cRN3Field = value;
            }
        }
        
        public int Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        public string MaskedCardNumber {
            get {
                return this.maskedCardNumberField;
            }
            set {
                this.maskedCardNumberField = value;
            }
        }
        
        public string ExpiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
            }
        }
        
        public string ResponseCode {
            get {
                return this.responseCodeField;
            }
            set {
                this.responseCodeField = value;
            }
        }
        
        public string AcquirerResponseCode {
            get {
                return this.acquirerResponseCodeField;
            }
            set {
                this.acquirerResponseCodeField = value;
            }
        }
        
        public string TransactionNumber {
            get {
                return this.transactionNumberField;
            }
            set {
                this.transactionNumberField = value;
            }
        }
        
        public string AuthoriseId {
            get {
                return this.authoriseIdField;
            }
            set {
                this.authoriseIdField = value;
            }
        }
        
        public string SettlementDate {
            get {
                return this.settlementDateField;
            }
            set {
                this.settlementDateField = value;
            }
        }
        
        public string CardType {
            get {
                return this.cardTypeField;
            }
            set {
                this.cardTypeField = value;
            }
        }
        
        public string BillerCode {
            get {
                return this.billerCodeField;
            }
            set {
                this.billerCodeField = value;
            }
        }
        
        public SearchOrder SearchOrder {
            get {
                return this.searchOrderField;
            }
            set {
                this.searchOrderField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:Eve")]
    public class TxnResponse {
        
        private string responseCodeField;
        
        private string acquirerResponseCodeField;
        
        private string authorisationResultField;
        
        private string transactionNumberField;
        
        private string receiptNumberField;
        
        private string authoriseIdField;
        
        private string settlementDateField;
        
        private string maskedCardNumberField;
        
        private string cardTypeField;
        
        public string ResponseCode {
            get {
                return this.responseCodeField;
            }
            set {
                this.responseCodeField = value;
            }
        }
        
        public string AcquirerResponseCode {
            get {
                return this.acquirerResponseCodeField;
            }
            set {
                this.acquirerResponseCodeField = value;
            }
        }
        
        public string AuthorisationResult {
            get {
                return this.authorisationResultField;
            }
            set {
                this.authorisationResultField = value;
            }
        }
        
        public string TransactionNumber {
            get {
                return this.transactionNumberField;
            }
            set {
                this.transactionNumberField = value;
            }
        }
        
        public string ReceiptNumber {
            get {
                return this.receiptNumberField;
            }
            set {
                this.receiptNumberField = value;
            }
        }
        
        public string AuthoriseId {
            get {
                return this.authoriseIdField;
            }
            set {
                this.authoriseIdField = value;
            }
        }
        
        public string SettlementDate {
            get {
                return this.settlementDateField;
            }
            set {
                this.settlementDateField = value;
            }
        }
        
        public string MaskedCardNumber {
            get {
                return this.maskedCardNumberField;
            }
            set {
                this.maskedCardNumberField = value;
            }
        }
        
        public string CardType {
            get {
                return this.cardTypeField;
            }
            set {
                this.cardTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:Eve")]
    public class TxnRequest {
        
        private PaymentType paymentTypeField;
        
        private TxnType txnTypeField;
        
        private string billerCodeField;
        
        private string merchantReferenceField;
        
        private string cRN1Field;
        
        private string cRN2Field;
        
        private string cRN3Field;
        
        private int amountField;
        
        private string cardNumberField;
        
        private string expiryDateField;
        
        private string cVCField;
        
        private string originalTransactionNumberField;
        
        public PaymentType PaymentType {
            get {
                return this.paymentTypeField;
            }
            set {
                this.paymentTypeField = value;
            }
        }
        
        public TxnType TxnType {
            get {
                return this.txnTypeField;
            }
            set {
                this.txnTypeField = value;
            }
        }
        
        public string BillerCode {
            get {
                return this.billerCodeField;
            }
            set {
                this.billerCodeField = value;
            }
        }
        
        public string MerchantReference {
            get {
                return this.merchantReferenceField;
            }
            set {
                this.merchantReferenceField = value;
            }
        }
        
        public string CRN1 {
            get {
                return this.cRN1Field;
            }
            set {
                this.cRN1Field = value;
            }
        }
        
        public string CRN2 {
            get {
                return this.cRN2Field;
            }
            set {
                this.cRN2Field = value;
            }
        }
        
        public string CRN3 {
            get {
                return this.cRN3Field;
            }
            set {
                this.cRN3Field = value;
            }
        }
        
        public int Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        public string CardNumber {
            get {
                return this.cardNumberField;
            }
            set {
                this.cardNumberField = value;
            }
        }
        
        public string ExpiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
            }
        }
        
        public string CVC {
            get {
                return this.cVCField;
            }
            set {
                this.cVCField = value;
            }
        }
        
        public string OriginalTransactionNumber {
            get {
                return this.originalTransactionNumberField;
            }
            set {
                this.originalTransactionNumberField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:Eve")]
    public class TokenisePaymentResponse {
        
        private DVToken dVTokenField;
        
        public DVToken DVToken {
            get {
                return this.dVTokenField;
            }
            set {
                this.dVTokenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:Eve")]
    public class DVToken {
        
        private string cardNumberField;
        
        private string expiryDateField;
        
        private string cRN1Field;
        
        private string cRN2Field;
        
        private string cRN3Field;
        
        private string tokenField;
        
        private string maskedCardNumberField;
        
        private string cardTypeField;
        
        private string updatedUsernameField;
        
        private System.DateTime updatedDateField;
        
        private string createdUsernameField;
        
        private System.DateTime createdDateField;
        
        public string CardNumber {
            get {
                return this.cardNumberField;
            }
            set {
                this.cardNumberField = value;
            }
        }
        
        public string ExpiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
            }
        }
        
        public string CRN1 {
            get {
                return this.cRN1Field;
            }
            set {
                this.cRN1Field = value;
            }
        }
        
        public string CRN2 {
            get {
                return this.cRN2Field;
            }
            set {
                this.cRN2Field = value;
            }
        }
        
        public string CRN3 {
            get {
                return this.cRN3Field;
            }
            set {
                this.cRN3Field = value;
            }
        }
        
        public string Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }
        
        public string MaskedCardNumber {
            get {
                return this.maskedCardNumberField;
            }
            set {
                this.maskedCardNumberField = value;
            }
        }
        
        public string CardType {
            get {
                return this.cardTypeField;
            }
            set {
                this.cardTypeField = value;
            }
        }
        
        public string UpdatedUsername {
            get {
                return this.updatedUsernameField;
            }
            set {
                this.updatedUsernameField = value;
            }
        }
        
        public System.DateTime UpdatedDate {
            get {
                return this.updatedDateField;
            }
            set {
                this.updatedDateField = value;
            }
        }
        
        public string CreatedUsername {
            get {
                return this.createdUsernameField;
            }
            set {
                this.createdUsernameField = value;
            }
        }
        
        public System.DateTime CreatedDate {
            get {
                return this.createdDateField;
            }
            set {
                this.createdDateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:Eve")]
    public class TokenSearch {
        
        private string tokenField;
        
        private string cRN1Field;
        
        private string cRN2Field;
        
        private string cRN3Field;
        
        private string maskedCardNumberField;
        
        private string expiryDateField;
        
        private System.DateTime fromDateField;
        
        private System.DateTime toDateField;
        
        private string cardTypeField;
        
        private bool expiredCardsOnlyField;
        
        private TxnSource txnSourceField;
        
        private string usernameCreatedField;
        
        private string usernameUpdatedField;
        
        public string Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }
        
        public string CRN1 {
            get {
                return this.cRN1Field;
            }
            set {
                this.cRN1Field = value;
            }
        }
        
        public string CRN2 {
            get {
                return this.cRN2Field;
            }
            set {
                this.cRN2Field = value;
            }
        }
        
        public string CRN3 {
            get {
                return this.cRN3Field;
            }
            set {
                this.cRN3Field = value;
            }
        }
        
        public string MaskedCardNumber {
            get {
                return this.maskedCardNumberField;
            }
            set {
                this.maskedCardNumberField = value;
            }
        }
        
        public string ExpiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
            }
        }
        
        public System.DateTime FromDate {
            get {
                return this.fromDateField;
            }
            set {
                this.fromDateField = value;
            }
        }
        
        public System.DateTime ToDate {
            get {
                return this.toDateField;
            }
            set {
                this.toDateField = value;
            }
        }
        
        public string CardType {
            get {
                return this.cardTypeField;
            }
            set {
                this.cardTypeField = value;
            }
        }
        
        public bool ExpiredCardsOnly {
            get {
                return this.expiredCardsOnlyField;
            }
            set {
                this.expiredCardsOnlyField = value;
            }
        }
        
        public TxnSource TxnSource {
            get {
                return this.txnSourceField;
            }
            set {
                this.txnSourceField = value;
            }
        }
        
        public string UsernameCreated {
            get {
                return this.usernameCreatedField;
            }
            set {
                this.usernameCreatedField = value;
            }
        }
        
        public string UsernameUpdated {
            get {
                return this.usernameUpdatedField;
            }
            set {
                this.usernameUpdatedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:Eve")]
    public class TokenRequest {
        
        private string cRN1Field;
        
        private string cRN2Field;
        
        private string cRN3Field;
        
        private string cardNumberField;
        
        private string expiryDateField;
        
        public string CRN1 {
            get {
                return this.cRN1Field;
            }
            set {
                this.cRN1Field = value;
            }
        }
        
        public string CRN2 {
            get {
                return this.cRN2Field;
            }
            set {
                this.cRN2Field = value;
            }
        }
        
        public string CRN3 {
            get {
                return this.cRN3Field;
            }
            set {
                this.cRN3Field = value;
            }
        }
        
        public string CardNumber {
            get {
                return this.cardNumberField;
            }
            set {
                this.cardNumberField = value;
            }
        }
        
        public string ExpiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:Eve")]
    public class BatchStats {
        
        private int batchFileIdField;
        
        private int txnCountField;
        
        private int procCountField;
        
        private string origFilenameField;
        
        private string resFilenameField;
        
        private string submittedTimeField;
        
        private string completedTimeField;
        
        private string batchStateField;
        
        private int percentageField;
        
        public int BatchFileId {
            get {
                return this.batchFileIdField;
            }
            set {
                this.batchFileIdField = value;
            }
        }
        
        public int TxnCount {
            get {
                return this.txnCountField;
            }
            set {
                this.txnCountField = value;
            }
        }
        
        public int ProcCount {
            get {
                return this.procCountField;
            }
            set {
                this.procCountField = value;
            }
        }
        
        public string OrigFilename {
            get {
                return this.origFilenameField;
            }
            set {
                this.origFilenameField = value;
            }
        }
        
        public string ResFilename {
            get {
                return this.resFilenameField;
            }
            set {
                this.resFilenameField = value;
            }
        }
        
        public string SubmittedTime {
            get {
                return this.submittedTimeField;
            }
            set {
                this.submittedTimeField = value;
            }
        }
        
        public string CompletedTime {
            get {
                return this.completedTimeField;
            }
            set {
                this.completedTimeField = value;
            }
        }
        
        public string BatchState {
            get {
                return this.batchStateField;
            }
            set {
                this.batchStateField = value;
            }
        }
        
        public int Percentage {
            get {
                return this.percentageField;
            }
            set {
                this.percentageField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:Eve")]
    public class BatchDownloadFile {
        
        private string filenameField;
        
        private string merchantNumberField;
        
        private byte[] contentField;
        
        public string Filename {
            get {
                return this.filenameField;
            }
            set {
                this.filenameField = value;
            }
        }
        
        public string MerchantNumber {
            get {
                return this.merchantNumberField;
            }
            set {
                this.merchantNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DeleteTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal DeleteTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ServiceResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ServiceResponse)(this.results[0]));
            }
        }
    }
}
