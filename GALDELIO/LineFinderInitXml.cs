/// <summary>
/// Overrides Role to return the fixed string "LineFinder"; it adds nothing else.
/// </summary>
public class LineFinderInitXml : ImgOpInitXml {
    public LineFinderInitXml() { }
    public override string Role { get { return "LineFinder"; } }
}
