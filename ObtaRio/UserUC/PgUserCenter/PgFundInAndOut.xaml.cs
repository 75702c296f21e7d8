/*
 * Handles deposit and withdrawal requests. Each button checks its input on the UI thread, then
 * asks UserVM on a background task for a payment or withdrawal URL. It returns to the UI thread to
 * open that URL with Process.Start, or to show a failure message. The bank-type controls start
 * hidden and are shown only while the selected pay type is the entity with Key 2.
 */
using Torvavan.Common;
using Torvavan.ViewModel;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaRio.UserUC.PgUserCenter
{
    /// <summary>
    /// PgFundInAndOut.xaml 的交互逻辑
    /// </summary>
    public partial class PgFundInAndOut : Page
    {
        public PgFundInAndOut()
        {
            InitializeComponent();
            // Starts hidden so the bank controls appear only after a pay type with Key 2 is
            // chosen.
            this.DisplayBank(Visibility.Hidden);
        }

        /// <summary>
        /// 显示或隐藏银行卡列表
        /// </summary>
        /// <param name="visibility"></param>
        private void DisplayBank(Visibility visibility)
        {
            this.tbBankType.Visibility = visibility;
            this.cbBankType.Visibility = visibility;
        }
        //充值
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                double iMoney;
                // Rejects non-numeric text and amounts of zero or less before any request is made.
                if (!double.TryParse(this.txtInMoney.Text, out iMoney) || iMoney <= 0)
                {
                    WinException.ShowMessage("请输入正确的金额!", "温馨提示");
                    return;
                }
                // Both selections are read here on the UI thread and captured for the background
                // task; Convert.ToString turns a null bank selection into an empty string.
                int payType = Convert.ToInt32(this.cbPayType.SelectedValue);
                string bankType = Convert.ToString(this.cbBankType.SelectedValue);
                Task.Factory.StartNew(new Action(()=> {
                    // The URL request runs off the UI thread; the amount is sent as the parsed
                    // double's ToString, so 100.50 is sent as 100.5.
                    string URL = ViewModelLocator.Instance.UserVM.QueryPayUrl(iMoney.ToString(), payType, bankType);
                    // Invoke waits while the UI thread handles the result; a null or empty URL
                    // counts as failure.
                    this.Dispatcher.Invoke(new Action(() => {
                        if (!string.IsNullOrEmpty(URL))
                        {
                            Process.Start(new ProcessStartInfo(URL));
                        }
                        else
                        {
                            WinException.ShowMessage("生成入金链接失败，请稍后再试!", "温馨提示");
                        }
                    }));

                }));
            }catch(Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        //出金
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                string outMoney = this.txtOutMoney.Text;
                double dOutMoney;
                if (!double.TryParse(outMoney, out dOutMoney))
                {
                    WinException.ShowMessage("请输入正确的金额!", "温馨提示");
                    return;
                }
                // A zero amount returns without any message, unlike other invalid input.
                if (dOutMoney == 0)
                {
                    return;
                }
                string strMoney = this.runOutMoney.Text.Replace("¥", "");
                if (dOutMoney > Convert.ToDouble(strMoney)|| dOutMoney < 0)
                {
                    WinException.ShowMessage("金额超出限制!", "温馨提示");
                    return;
                }
                string pwd = this.txtPsw.Password;
                if (string.IsNullOrEmpty(pwd))
                {
                    WinException.ShowMessage("请输入正确的密码!", "温馨提示");
                    return;
                }
                // The password is kept in pwd and cleared from the box before the request, so the
                // box is empty whatever the request returns.
                this.txtPsw.Password = "";

                Task.Factory.StartNew(new Action(() => {
                    // Sends the typed text outMoney rather than the parsed double, so the amount
                    // goes out exactly as entered.
                    string URL = ViewModelLocator.Instance.UserVM.QueryWithdrawURL(pwd, outMoney);
                    this.Dispatcher.Invoke(new Action(() => {
                        if (!string.IsNullOrEmpty(URL))
                        {
                            Process.Start(new ProcessStartInfo(URL));
                        }
                        else
                        {
                            WinException.ShowMessage("生成出金链接失败，请稍后再试!", "温馨提示");
                        }
                    }));

                }));
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void cbPayType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A selection that is null or not a KeyValueEntity leaves the bank controls as
                // they are.
                object obItem = (sender as ComboBox).SelectedItem;
                if (obItem != null && obItem is Torvavan.Models.UserModels.KeyValueEntity)
                {
                    if ((obItem as Torvavan.Models.UserModels.KeyValueEntity).Key == 2)//如果是网银支付
                    {
                        this.DisplayBank(Visibility.Visible);
                    }
                    else
                    {
                        this.DisplayBank(Visibility.Hidden);
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
