/*
 * Describes a button for a loading bar: its text, visibility, size and click callback. The
 * constructor sets only the text, the visibility (visible by default) and the callback. Width and
 * Height stay 0 until they are set.
 */
namespace DevexpressGenericDialogs.Model
{
    public class LoadingBarButton
    {
        public bool Visible { get; set; }
        public string ButtonText { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public delegate void OnClickDelegate();
        public OnClickDelegate OnClick { get; set; }

        public LoadingBarButton(string buttonText = null, bool visible = true, OnClickDelegate onClick = null)
        {
            ButtonText = buttonText;
            Visible = visible;
            OnClick = onClick;
        }
    }
}
