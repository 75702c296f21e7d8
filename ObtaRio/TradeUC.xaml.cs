/*
 * Runs an order-entry panel whose trade amount is stored in TradeMethodVM.TradeMoney rather than
 * in this control. Choosing a symbol sets the amount step, loads that symbol's risk groups, shows
 * its live price and picks a product image. Choosing a risk group then sets the minimum and
 * maximum position that bound the amount. Typing, the plus and minus buttons and losing focus all
 * push the amount back inside those bounds. The up and down buttons either open a shared order
 * window or, in double-click mode, place the order at once, and the result comes back through a
 * view-model event shown as a message box.
 */
using Torvavan.Models;
using Torvavan.Models.DBModels;
using Torvavan.TradeEngine.Model;
using Torvavan.ViewModel;
using Torvavan.Common;
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace ObtaRio
{
    /// <summary>
    /// 下单界面
    /// </summary>
    public partial class TradeUC : UserControl
    {
        /// <summary>
        /// The single order window shared by both directions; StandardShow creates it lazily and
        /// reuses it while it can still be activated.
        /// </summary>
        WinOrderTrade winorder = null;
        public TradeUC()
        {
            InitializeComponent();
            // Place-order results from the user-center view model arrive through this event,
            // whatever path placed the order.
            ViewModelLocator.Instance.UserCenterVM.OnOrderDefeatEvent += new UserCenterViewModel.OrderDefeat(UserCenterVM_OnOrderDefeatEvent);
        }

		void UserControl_Loaded(object sender, RoutedEventArgs e)
		{

		}
        //产品选择改变
        private void cbSymbolItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                symbols symbol = (symbols)(sender as ComboBox).SelectedItem;
                if (symbol == null)
                {
                    return;
                }
                // The symbol's investBase becomes the step that ValidateMoney rounds to and that
                // the plus and minus buttons move by.
                STEPVALUE = symbol.investBase;
                ViewModelLocator.Instance.SymbolVM.QueryRiskGroupInc(symbol.symbolID.ToString(), ViewModelLocator.Instance.UserVM.User.type.ToString());
                //加载完数据获取报价集合里的该商品 
                UpdateCurrentPriceTxt(sender);
                //更新图片
                string appPath = AppDomain.CurrentDomain.BaseDirectory;
                string fileName = symbol.symbolName.ToUpper() + ".png";
                string imgFilePath = "Resource\\Imgs\\ProductsImgs\\";
                var imgPath = Path.Combine(appPath, imgFilePath, fileName);
                // Image lookup falls back in two stages: first to DEFAULT.png, and if that is also
                // absent, to an empty path so no stale image stays selected.
                if (!File.Exists(imgPath))//图片不存在
                {
                    fileName = "DEFAULT.png";
                    imgPath = Path.Combine(appPath, imgFilePath, fileName);
                }
                if (File.Exists(imgPath))//图片存在
                {
                    ViewModelLocator.Instance.QuotationVM.SelectedQuotationImg = imgPath;
                }
                else
                {
                    ViewModelLocator.Instance.QuotationVM.SelectedQuotationImg = "";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        //风险组选择改变
        private void cbSymbolType_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                // If nothing is selected, item is null and reading minPos throws; the catch only
                // logs it, so the previous bounds and amount stay in place.
                var item = (risk_group_inc)(sender as ComboBox).SelectedItem;
                MinPos = Convert.ToInt32(item.minPos);
                MaxPos = Convert.ToInt32(item.maxPos);
                // Resetting the amount to the new minimum means an amount chosen under the
                // previous risk group never carries over.
                TRADEMONEY = MINMONEY;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        ///  计算赢利
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SumMoney(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Errors from bad text are caught and logged inside ValidateMoney itself.
                ValidateMoney();
            }
            catch(Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                this.txtAllMoney.Text = "0";
            }
        }
        //校验下单金额
        private void ValidateMoney()
        {
            try
            {
                // Text that is empty or not a number throws here and is logged, which leaves
                // TradeMoney unchanged.
                var moneyInt = Convert.ToInt64(this.txtMoney.Text);
                // Integer division rounds down to a whole step, e.g. text 1250 with STEPVALUE 100
                // gives 12 * 100 = 1200; a step of zero throws and is only logged.
                moneyInt = moneyInt / STEPVALUE * STEPVALUE;
                if (moneyInt < MINMONEY)
                {
                    moneyInt = MINMONEY;
                    SetTxtMoney(MINMONEY);
                }
                else if (moneyInt > MAXMONEY)
                {
                    // MAXMONEY can be fractional when it comes from the balance, so it is floored,
                    // e.g. a balance of 3200.50 below MaxPos 5000 gives 3200.
                    moneyInt = Convert.ToInt32(Math.Floor(MAXMONEY));
                    SetTxtMoney(moneyInt);
                }
                // Catches the case where rounding alone changed the value, e.g. 1250 becoming
                // 1200, so the stored amount always matches what was validated.
                if (moneyInt != TRADEMONEY)
                {
                    SetTxtMoney(moneyInt);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        //金额-
        private void reducebtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var money = TRADEMONEY;
                // No step rounding happens here, e.g. TradeMoney 300 with step 100 and MinPos 250
                // gives 200, which is then lifted to 250.
                money = money - STEPVALUE;
                if (money < MINMONEY)
                {
                    money = MINMONEY;
                }
                SetTxtMoney(money);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                SetTxtMoney(MINMONEY);
            }
        }
        //金额+
        private void addbtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Widening to Int64 keeps the sum from wrapping before it is compared with
                // MAXMONEY.
                var money = Convert.ToInt64(TRADEMONEY);
                money = money + STEPVALUE;
                if (money > MAXMONEY)
                {
                    // An amount that would pass the cap is set to the cap itself, e.g. 3150 + 100
                    // against a cap of 3200 gives 3200, not 3250.
                    money = Convert.ToInt32(Math.Floor(MAXMONEY));
                }
                SetTxtMoney(money);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                SetTxtMoney(MINMONEY);
            }
        }

        private void txtMoney_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only digit keys from either the top row or the keypad, plus Backspace, Delete,
                // Left and Right, are let through, and only with no modifier held. That means
                // Shift+digit is blocked, and every other key, Tab and Enter included, is marked
                // handled.
                if (e.Key >= Key.D0 && e.Key <= Key.D9 || e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9 || e.Key == Key.Back || e.Key == Key.Delete || e.Key == Key.Left || e.Key == Key.Right)
                {
                    if (e.KeyboardDevice.Modifiers != ModifierKeys.None)
                    {
                        e.Handled = true;
                    }
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// 金额改变
        /// </summary>
        /// <param name="obj"></param>
        private void SetTxtMoney(object obj)
        {
            try
            {
                // Values are parsed back as int, so a long that is beyond Int32 range throws
                // OverflowException, which is logged, and TradeMoney keeps its old value.
                TRADEMONEY = obj == null ? 0 : int.Parse(obj.ToString());
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        //按商品代码，更新报价显示
        private void UpdateCurrentPriceTxt(object sender)
        {
            try
            {
                var cb = sender as ComboBox;
                if (cb != null)
                {
                    var symbol = cb.SelectedItem as symbols;
                    if (symbol != null)
                    {
                        var quotations = ViewModelLocator.Instance.QuotationVM.Quotations;
                        if (quotations != null)
                        {                           
                            for (int i = 0; i < quotations.Count; i++)
                            {
                                // Quotations are matched on StockName against the symbol's cnName,
                                // and only the first match is used.
                                if (quotations[i].StockName == symbol.cnName)
                                {
                                    this.currentPriceTxt.Text = quotations[i].CurrentPrice.ToString();
                                    // A for-loop variable is captured by reference, so the break
                                    // right after is what keeps i at the matched index when this
                                    // task reads quotations[i].
                                    Task.Run(() =>
                                    {
                                        // SelectedQuotation gets a new QuotationModel holding only
                                        // the price, code and name, set from a thread-pool task
                                        // rather than the UI thread.
                                        ViewModelLocator.Instance.QuotationVM.SelectedQuotation = new QuotationModel()
                                        {
                                            CurrentPrice = quotations[i].CurrentPrice,
                                            StockCode = quotations[i].StockCode,
                                            StockName = quotations[i].StockName
                                        };
                                    });
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 增涨下单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void orderup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 1 is the up direction and -1 is the down direction, as StandardShow and
                // PlaceOrder both expect.
                var position = 1;
                Order(position);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void UserCenterVM_OnOrderDefeatEvent(ServiceResult<string> res)
        {
            try
            {
                // There are three outcomes: success and failure show res.Msg under their own
                // titles, and a null result shows a generic system-error message.
                if (res != null && res.Success)
                {
                    WinException.ShowMessage(res.Msg, "下单成功", MessageBoxButton.OK, Application.Current.MainWindow, true, false);
                }
                else if (res != null && !res.Success)
                {
                    WinException.ShowMessage(res.Msg, "下单失败", MessageBoxButton.OK, Application.Current.MainWindow, true, false);
                }
                else
                {
                    WinException.ShowMessage("系统错误", "下单失败", MessageBoxButton.OK, Application.Current.MainWindow, true, false);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 下跌下单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void orderdown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var position = -1;
                Order(position);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        private void Order(int position)
        {
            // A single click always goes through the order window, whatever trade mode is
            // selected.
            StandardShow(position);
        }

        private void orderup_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var position = 1;
                // In Standard mode a double-click acts like a single click, while in DoubleClick
                // mode it places the order directly with no window; any other mode does nothing.
                if (ViewModelLocator.Instance.TradeMethodVM.SelectedTradeMode.Methods == TradeMethods.Standard)//标准下单
                {
                    StandardShow(position);
                }
                else if (ViewModelLocator.Instance.TradeMethodVM.SelectedTradeMode.Methods == TradeMethods.DoubleClick)//立签下单
                {
                    ViewModelLocator.Instance.UserCenterVM.PlaceOrder(position);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void orderdown_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var position = -1;
                if (ViewModelLocator.Instance.TradeMethodVM.SelectedTradeMode.Methods == TradeMethods.Standard)//标准下单
                {
                    StandardShow(position);
                }
                else if (ViewModelLocator.Instance.TradeMethodVM.SelectedTradeMode.Methods == TradeMethods.DoubleClick)//立签下单
                {
                    ViewModelLocator.Instance.UserCenterVM.PlaceOrder(position);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void cbSymbolItem_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            try
            {
                ComboBox cbxItems = sender as ComboBox;
                if (cbxItems.ItemsSource != null)
                {
                    // Each time the bound item source updates, the first symbol is selected, which
                    // drives the symbol-change logic above.
                    cbxItems.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void txtMoney_LostFocus(object sender, RoutedEventArgs e)
        {
            // Runs the same validation as text changes, with null arguments because SumMoney does
            // not read them.
            SumMoney(null, null);
        }

        #region 即时下单相关
        /// <summary>
        /// The lower bound on the amount is the risk group's minPos, which is 0 until a risk group
        /// is chosen.
        /// </summary>
        int MINMONEY { get { return MinPos; } }
        int MinPos { get; set; }
        decimal MAXMONEY
        {
            get
            {
                // The upper bound is the smaller of the risk group's maxPos and the account
                // balance, so an order never exceeds available funds, e.g. MaxPos 5000 and a
                // balance of 800 give 800.
                return MaxPos > ViewModelLocator.Instance.UserVM.UserAccount.balance ?
                    ViewModelLocator.Instance.UserVM.UserAccount.balance : MaxPos;
            }
        }
        int MaxPos { get; set; }
        int TRADEMONEY
        {
            get
            {
                return ViewModelLocator.Instance.TradeMethodVM.TradeMoney;
            }
            set
            {
                try
                {
                    // Setter errors are only logged, so a failed write leaves the view model's
                    // previous amount.
                    ViewModelLocator.Instance.TradeMethodVM.TradeMoney = value;
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }
        /// <summary>
        /// The default of 100 applies until a symbol is selected and replaces it with that symbol's
        /// investBase.
        /// </summary>
        int STEPVALUE = 100;
        /// <summary>
        /// 标准页面展示
        /// </summary>
        /// <param name="position"></param>
        private void StandardShow(int position)
        {
            try
            {
                // A new window is built when none exists yet or when Activate returns false;
                // otherwise the existing one is activated again.
                if (this.winorder == null || !this.winorder.Activate())
                {
                    this.winorder = new WinOrderTrade();
                }
                else
                {
                    this.winorder.Activate();
                }

                // Owner and direction are reapplied on every call, since the window may be reused
                // from an earlier order in the other direction.
                this.winorder.Owner = Application.Current.MainWindow;
                // Any position other than 1 is treated as down.
                if (position == 1)
                {
                    this.winorder.up.Visibility = Visibility.Visible;
                    this.winorder.down.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.winorder.up.Visibility = Visibility.Collapsed;
                    this.winorder.down.Visibility = Visibility.Visible;
                }
                winorder.Show();
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion
    }
}
