// A plain stand-in for Unity's UI components (see UnityEngine.cs), and the two namespaces that
// src/ only imports.
namespace UnityEngine.SocialPlatforms { }
namespace DG.Tweening { }

namespace UnityEngine.UI {
	public class Button : Behaviour { }

	public class Image : Behaviour {
		public Color color;
		public Sprite sprite, overrideSprite;
	}

	public class Text : Behaviour {
		public string text;
	}
}
