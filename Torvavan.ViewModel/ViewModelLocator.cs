/*
 * Registers services and view models in SimpleIoc's default container and hands out view model
 * instances through properties, acting as a process-wide entry point. Each new locator, whether
 * built through Instance, Reset or a direct new, runs the registrations, and when they succeed it
 * stores itself as Instance. Each view model property resolves from the container on every read,
 * and SimpleIoc's default registration serves one cached instance per type. The locator also
 * carries the logged-in UserID and an Icon string, looks up stock names in QuotationVM's quotes,
 * and can clear the container with Cleanup.
 */
using Torvavan.Common;
using Torvavan.Service;
using Torvavan.TradeEngine.Model;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using System;
using System.Reflection;

namespace Torvavan.ViewModel
{
    public class ViewModelLocator
    {
        /// <summary>
        /// Holds the current locator; both the Instance getter and the constructor assign it.
        /// </summary>
        private static ViewModelLocator _ViewModelLocator;
        public static ViewModelLocator Instance
        {
            get
            {
                if (_ViewModelLocator == null)
                {
                    // The constructor also assigns the field. If a registration throws, this line
                    // is the only place that stores the new object.
                    _ViewModelLocator = new ViewModelLocator();
                }

                return _ViewModelLocator;
            }
        }

        public ViewModelLocator()
        {
            try
            {
                // Points CommonServiceLocator at SimpleIoc.Default, which the view model
                // properties below read through ServiceLocator.Current.
                ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

                SimpleIoc.Default.Register<IUserServices, UserServices>();
                SimpleIoc.Default.Register<ISymbolService, SymbolService>();
                SimpleIoc.Default.Register<IUserCenterService, UserCenterService>();
                SimpleIoc.Default.Register<IHistoryDataServices, HistoryDataServices>();
                SimpleIoc.Default.Register<IQuotationService, InstantQuotesService>();
                SimpleIoc.Default.Register<IPlaceOrderService, PlaceOrderService>();
                SimpleIoc.Default.Register<IDataCenter, DataCenter>();

                // SimpleIoc builds each view model on its first request and passes registered
                // services to its constructor. For example, UserViewModel gets IUserServices,
                // IDataCenter, IPlaceOrderService, ISymbolService and IUserCenterService.
                SimpleIoc.Default.Register<StartUpViewModel>();
                SimpleIoc.Default.Register<MainWindowViewModel>();
                SimpleIoc.Default.Register<CandleViewModel>();
                SimpleIoc.Default.Register<UserViewModel>();
                SimpleIoc.Default.Register<SymbolViewModel>();
                SimpleIoc.Default.Register<QuotationViewModel>();
                SimpleIoc.Default.Register<TradeMethodViewModel>();
                SimpleIoc.Default.Register<UserCenterViewModel>();

                // Reached only when every registration succeeds; Instance and Reset assign the
                // field themselves as well.
                _ViewModelLocator = this;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserID
        {
            // Set by UserViewModel.Login from the returned user ID and read by the user service
            // calls; it is null until then.
            get;
            set;
        }
        public string Icon
        {
            get;
            set;
        }

        /// <summary>
        /// 启动界面ViewModel
        /// </summary>
        public StartUpViewModel StartUpVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<StartUpViewModel>();
            }
        }

        /// <summary>
        /// 主界面ViewModel
        /// </summary>
        public MainWindowViewModel MainVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<MainWindowViewModel>();
            }
        }

        /// <summary>
        /// 蜡烛图ViewModel
        /// </summary>
        public CandleViewModel CandleVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<CandleViewModel>();
            }
        }

        /// <summary>
        /// 用户ViewModel
        /// </summary>
        public UserViewModel UserVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<UserViewModel>();
            }
        }

        public SymbolViewModel SymbolVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<SymbolViewModel>();
            }
        }

        public UserCenterViewModel UserCenterVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<UserCenterViewModel>();
            }
        }

        /// <summary>
        /// 即时行情
        /// </summary>
        public QuotationViewModel QuotationVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<QuotationViewModel>();
            }
        }

        /// <summary>
        /// 下单方式
        /// </summary>
        public TradeMethodViewModel TradeMethodVM
        {
            get
            {
                return ServiceLocator.Current.GetInstance<TradeMethodViewModel>();
            }
        }

        public string TryGetStockName(string code)
        {
            try
            {
                // Locks the Quotations collection itself, so this excludes only code that locks
                // the same object. It returns the first StockName whose StockCode equals code, or
                // null when none matches or an error occurs.
                lock (QuotationVM.Quotations)
                {
                    foreach (var item in QuotationVM.Quotations)
                    {
                        if (item.StockCode == code)
                        {
                            return item.StockName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            return null;
        }

        /// <summary>
        /// 重置
        /// </summary>
        public static void Reset()
        {
            // Locks on the locator type, which exists before any locator does. The new locator
            // registers the types again in the container.
            lock (typeof(ViewModelLocator))
            {
                _ViewModelLocator = new ViewModelLocator();
            }
        }

        /// <summary>
        /// 清除
        /// </summary>
        public static void Cleanup()
        {
            try
            {
                // Removes the concrete service classes; the Reset call below then clears every
                // registration, including interfaces and view models.
                SimpleIoc.Default.Unregister<DataCenter>();
                SimpleIoc.Default.Unregister<UserServices>();
                SimpleIoc.Default.Unregister<SymbolService>();
                SimpleIoc.Default.Unregister<UserCenterService>();
                SimpleIoc.Default.Unregister<InstantQuotesService>();
                SimpleIoc.Default.Unregister<PlaceOrderService>();

                SimpleIoc.Default.Reset();
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
