// Stand-in for the inspector-header attribute asset: it only labels fields in Unity's inspector.
public class W_Header : System.Attribute
{
    public W_Header(string title, string subtitle, int size, string color) { }
}
