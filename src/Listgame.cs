/// <summary>
/// Holds a promoted game's name, link and image link. The parameterless constructor starts all
/// three as empty strings rather than null.
/// </summary>
public class Listgame {
	private string name;
	private string link;
	private string linkimg;

	public Listgame() {
		name = string.Empty;
		link = string.Empty;
		linkimg = string.Empty;
	}

	public Listgame(string _name, string _link, string _linkimg) {
		name = _name;
		link = _link;
		linkimg = _linkimg;
	}

	public string Name {
		get { return name; }
		set { name = value; }
	}

	public string Link {
		get { return link; }
		set { link = value; }
	}

	public string Linkimg {
		get { return linkimg; }
		set { linkimg = value; }
	}
}
