namespace Torvavan.Service.HistoryDataServiceRef {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="HistoryRequest", Namespace="http://schemas.datacontract.org/2004/07/Torvavan.TradeEngine.BLL.HistoryData")]
    public class HistoryRequest : RequestMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private HistoryParameters SelectionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public HistoryParameters Selection {
            get {
                return this.SelectionField;
            }
            set {
                if ((object.ReferenceEquals(this.SelectionField, value) != true)) {
                    this.SelectionField = value;
                    this.RaisePropertyChanged("Selection");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="HistoryResponse", Namespace="http://schemas.datacontract.org/2004/07/Torvavan.TradeEngine.BLL.HistoryData")]
    public class HistoryResponse : ResponseMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Bar[] BarsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Bar[] Bars {
            get {
                return this.BarsField;
            }
            set {
                if ((object.ReferenceEquals(this.BarsField, value) != true)) {
                    this.BarsField = value;
                    this.RaisePropertyChanged("Bars");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID {
            get {
                return this.IDField;
            }
            set {
                if ((object.ReferenceEquals(this.IDField, value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
    }
}
