/*
 * Extends DevExpress's splash screen view model with a TopMost flag that raises PropertyChanged on
 * each assignment, even when the value is unchanged.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core.MvvmSample.Helpers;

namespace DevexpressGenericDialogs.Dialogs.LoadingBar
{
    public class LoadingSplashScreenViewModel: DXSplashScreenViewModel
    {
        private bool _topMost;

        public bool TopMost
        {
            get => _topMost;
            set
            {
                _topMost = value;
                RaisePropertyChanged(() => TopMost);
            }
        }
    }
}
