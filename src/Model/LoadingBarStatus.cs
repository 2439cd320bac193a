/*
 * Describes one state of a loading bar: whether it shows, its text, an optional percentage, an
 * optional topmost flag and optional buttons. The constructor requires only show, and every other
 * argument defaults to null.
 */
namespace DevexpressGenericDialogs.Model
{
    public class LoadingBarStatus
    {
        public bool Show { get; set; }
        public string DisplayedText { get; set; }
        public int? Percentage { get; set; }
        public bool? TopMost { get; set; }

        public LoadingBarButton[] LoadingBarButtons { get; set; }

        public LoadingBarStatus(bool show, string displayedText = null, int? percentage = null, bool? topMost = null,  LoadingBarButton[] loadingBarButtons = null)
        {
            this.Show = show;
            this.DisplayedText = displayedText;
            this.Percentage = percentage;
            this.TopMost = topMost;
            this.LoadingBarButtons = loadingBarButtons;
        }
    }
}
