/// <summary>
/// Overrides Role from ImgOpInitXml to return the fixed string "EdgeBlobOp".
/// </summary>
public class EdgeBlobOpInitXml : ImgOpInitXml {
	public EdgeBlobOpInitXml() {
	}

	public override string Role {
		get {
			string strRole = "EdgeBlobOp";

			return strRole;
		}
	}

}
