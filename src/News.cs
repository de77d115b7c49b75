/// <summary>
/// One news item with its title, text, picture name and image, all fixed once the constructor has
/// set them.
/// </summary>
public class News {
    public readonly string Title;
    public readonly string Text;
    public readonly string PictureName;
    public readonly string Image;

    public News(string title, string text, string pictureName, string image) {
        Title = title;
        Text = text;
        PictureName = pictureName;
        Image = image;
    }
}
