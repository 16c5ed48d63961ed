/// <summary>
/// Overrides Role to return the fixed string "CornerFinder"; it adds nothing else.
/// </summary>
public class CornerFinderInitXml : ImgOpInitXml {
    public CornerFinderInitXml() { }
    public override string Role { get { return "CornerFinder"; } }
}
