/*
 * A plain width and height pair, in device-independent units when filled by GetSize.
 */
namespace DevexpressGenericDialogs.Model;

public class WindowSize
{
    public WindowSize()
    {
    }
    public WindowSize(double width, double height)
    {
        Width = width;
        Height = height;
    }
    public double Height { get; set; }

    public double Width { get; set; }
}
