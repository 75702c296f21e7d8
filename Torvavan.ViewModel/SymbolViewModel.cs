/*
 * Supplies the symbol lists and the risk-coefficient list that views bind to, reading them from
 * the symbol service and the data center. The three symbol collections fill themselves on first
 * read through QuerySymbol, QueryEnableSymbol and QueryDisplaySymbol, and the last of these also
 * starts background TradeCycle requests for each displayed symbol. The coefficient list is filled
 * only by QueryRiskGroupInc. That method is called directly or from the DataChanged handler when
 * TradeCycle data changes, and the handler then also starts a background candle request for the
 * symbol selected in CandleVM. Exceptions in these methods are caught and logged, which gives a
 * null result or leaves the property as it was.
 */
using Torvavan.Common;
using Torvavan.Models;
using Torvavan.Models.DBModels;
using Torvavan.Service;
using Torvavan.TradeEngine.Model;
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Torvavan.ViewModel
{
    /// <summary>
    /// 1.产品列表VM
    /// 2.风险金系数列表VM
    /// </summary>
    public class SymbolViewModel : ViewModelBase
    {
        #region [ Private Memebers]

        /// <summary>
        /// Gives the full, enabled and displayed symbol lists as ServiceResult values; the three
        /// symbol queries read only Success and Data from them.
        /// </summary>
        private ISymbolService iSymbolService;

        /// <summary>
        /// Data store keyed by DataType and a string key. It is read here for TradeCycle and Candle
        /// data, and its DataChanged event drives the coefficient reload.
        /// </summary>
        private IDataCenter iDatacenter;

        #endregion

        #region [ Ctors ]

        /// <summary>
        /// The DataChanged subscription is never removed in this class, so this instance keeps
        /// receiving changes for as long as the data center holds the handler.
        /// </summary>
        public SymbolViewModel(ISymbolService iSymbolService, IDataCenter iDatacenter)
        {
            this.iDatacenter = iDatacenter;
            this.iDatacenter.DataChanged += IDatacenter_DataChanged;
            this.iSymbolService = iSymbolService;
        }

        /// <summary>
        /// Only TradeCycle changes are handled; every other data type falls through with no
        /// effect.
        /// </summary>
        private void IDatacenter_DataChanged(object sender, DataChangedEventArgs e)
        {
            try
            {
                switch (e.DataType)
                {
                    case DataType.TradeCycle:
                        // The key is "<symbolID>_<userType>", the same format used by
                        // QueryDisplaySymbol, QueryRiskGroupInc and GetRiskGroupInc. With no
                        // selected symbol or no logged-in user this throws, and the catch below
                        // logs it.
                        // The coefficient list is loaded as QueryRiskGroupInc loads it, with its "1H"
                        // reversal.
                        QueryRiskGroupInc(ViewModelLocator.Instance.CandleVM.SelectedSymbolItem.symbolID.ToString(), ViewModelLocator.Instance.UserVM.User.userType.ToString());
                        // The candle request runs on a pool thread after the coefficient list has
                        // been replaced. The symbol name is read again inside the task, so if the
                        // selection changes in between, candles are requested for the new symbol.
                        Task.Factory.StartNew(() =>
                        {
                            var symbolName = ViewModelLocator.Instance.CandleVM.SelectedSymbolItem.symbolName;
                            // The returned candles are discarded here.
                            iDatacenter.GetData<CandleLine>(DataType.Candle, symbolName);
                        });
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Null means not yet loaded, so the next read queries the service.
        /// </summary>
        private ObservableCollection<symbols> _LocationSymbolSource;

        public ObservableCollection<symbols> LocationSymbolSource
        {
            get
            {
                // Lazy load on first read. When QuerySymbol fails it returns null, the field stays
                // null, and every later read calls the service again.
                if (_LocationSymbolSource == null)
                {
                    _LocationSymbolSource = QuerySymbol();
                }
                return _LocationSymbolSource;
            }
            set
            {
                try
                {
                    _LocationSymbolSource = value;
                    // Assigning null clears the field without raising PropertyChanged, so a bound
                    // view keeps the old list until a non-null value arrives; the next read then
                    // reloads from the service.
                    if (value != null)
                    {
                        RaisePropertyChanged("LocationSymbolSource");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        private ObservableCollection<symbols> _LocationEnableSymbolSource;

        public ObservableCollection<symbols> LocationEnableSymbolSource
        {
            get
            {
                if (_LocationEnableSymbolSource == null)
                {
                    // Same lazy pattern as LocationSymbolSource, using the tradable-symbol query.
                    _LocationEnableSymbolSource = QueryEnableSymbol();
                }
                return _LocationEnableSymbolSource;
            }
            set
            {
                try
                {
                    _LocationEnableSymbolSource = value;
                    if (value != null)
                    {
                        RaisePropertyChanged("LocationEnableSymbolSource");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        private ObservableCollection<symbols> _LocationDisplaySymbolSource;
        public ObservableCollection<symbols> LocationDisplaySymbolSource
        {
            get
            {
                if (_LocationDisplaySymbolSource == null)
                {
                    // The first read also starts the background TradeCycle requests in
                    // QueryDisplaySymbol; later reads reuse the cached list and start none.
                    _LocationDisplaySymbolSource = QueryDisplaySymbol();
                }
                return _LocationDisplaySymbolSource;
            }
            set
            {
                try
                {
                    _LocationDisplaySymbolSource = value;
                    if (value != null)
                    {
                        RaisePropertyChanged("LocationDisplaySymbolSource");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        /// <summary>
        /// Coefficient rows for the selected symbol and user type, possibly in reversed order; see
        /// QueryRiskGroupInc.
        /// </summary>
        private ObservableCollection<risk_group_inc> _LocationRiskGroupIncSource;

        public ObservableCollection<risk_group_inc> LocationRiskGroupIncSource
        {
            get
            {
                // Not loaded lazily. This stays null until QueryRiskGroupInc or a TradeCycle
                // change assigns it.
                return _LocationRiskGroupIncSource;
            }
            set
            {
                try
                {
                    _LocationRiskGroupIncSource = value;
                    if (value != null)
                    {
                        RaisePropertyChanged("LocationRiskGroupIncSource");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Wraps the service's list in a new ObservableCollection. It returns null when Success is
        /// false or the call throws. A successful result with null Data makes the constructor
        /// throw, and that is also logged and yields null.
        /// </summary>
        public ObservableCollection<symbols> QuerySymbol()
        {
            try
            {
                ServiceResult<List<symbols>> result = iSymbolService.QuerySymbols();
                if (result.Success)
                {
                    return new ObservableCollection<symbols>(result.Data);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// 查询可交易的产品
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<symbols> QueryEnableSymbol()
        {
            try
            {
                ServiceResult<List<symbols>> result = iSymbolService.QueryEnableSymbols();
                if (result.Success)
                {
                    return new ObservableCollection<symbols>(result.Data);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// 查询显示的产品
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<symbols> QueryDisplaySymbol()
        {
            try
            {
                ServiceResult<List<symbols>> result = iSymbolService.QueryDisplaySymbols();
                if (result.Success)
                {
                    // Null or empty data skips the background requests but still reaches the
                    // return below. With null Data, the ObservableCollection constructor there
                    // throws and the method returns null.
                    if (result.Data != null && result.Data.Count != 0)
                    {
                        lock (result.Data)
                        {
                            // Issues one TradeCycle request per displayed symbol in the
                            // background. The results are not kept here, and the list is returned
                            // without waiting for them.
                            Task.Run(() =>
                            {
                                foreach (var item in result.Data)
                                {
                                    // Example: symbolID 12 with userType 2 gives "12_2". The user
                                    // is read on the pool thread, so a user must be logged in by
                                    // the time the task runs.
                                    var key = item.symbolID.ToString() + "_" + ViewModelLocator.Instance.UserVM.User.userType;
                                    iDatacenter.GetData<ObservableCollection<risk_group_inc>>(DataType.TradeCycle, key);
                                }
                            });
                        }
                    }

                    // The items are copied into a new collection, so the returned object is not
                    // the List the task enumerates.
                    return new ObservableCollection<symbols>(result.Data);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// 查询风险金系数
        /// </summary>
        /// <param name="symbolId"></param>
        public void QueryRiskGroupInc(string symbolId, string userType)
        {
            try
            {
                string Key = symbolId + "_" + userType;
                ObservableCollection<risk_group_inc> riskGroups = iDatacenter.GetData<ObservableCollection<risk_group_inc>>(DataType.TradeCycle, Key);
                // A null result leaves LocationRiskGroupIncSource unchanged, so the view keeps the
                // previous coefficients.
                if (riskGroups != null)
                {
                    // An empty collection throws at riskGroups[0]; the catch logs it and the current
                    // source is kept.
                    if (riskGroups[0].optionType == "1H")
                    {
                        // When the first row's optionType is "1H", the rows are copied and
                        // reversed: rows A, B, C become C, B, A. The data center's own collection
                        // keeps its order.
                        List<risk_group_inc> reversed = new List<risk_group_inc>(riskGroups);
                        reversed.Reverse();
                        LocationRiskGroupIncSource = new ObservableCollection<risk_group_inc>(reversed);
                    }
                    else
                    {
                        // Otherwise the data center's own collection instance is assigned, so
                        // later changes to that instance show through this property.
                        LocationRiskGroupIncSource = riskGroups;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 获取风险金
        /// </summary>
        /// <param name="symbolId"></param>
        /// <param name="userType"></param>
        /// <returns></returns>
        public List<risk_group_inc> GetRiskGroupInc(string symbolId, string userType)
        {
            try
            {
                string Key = symbolId + "_" + userType;
                // Same key and lookup as QueryRiskGroupInc but with no "1H" reversal, so rows come
                // back in the data center's order.
                ObservableCollection<risk_group_inc> riskGroups = iDatacenter.GetData<ObservableCollection<risk_group_inc>>(DataType.TradeCycle, Key);
                if (riskGroups != null)
                {
                    // A new List is returned, so callers can change it without touching the cached
                    // collection. The result is null when nothing is stored under the key or the
                    // lookup throws.
                    return new List<risk_group_inc>(riskGroups);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        #endregion

    }
}
