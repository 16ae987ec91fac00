/*
 * Stand-in for Unity's UI (Text, Image), its event system's pointer interfaces, and the scene
 * management namespace that MenuCore imports.
 */
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public float fillAmount = 1f;
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData { }

	public interface IPointerDownHandler {
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler {
		void OnPointerUp(PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement {
	/// <summary>Nothing in the game calls it; MenuCore only imports the namespace.</summary>
	public static class SceneManager { }
}
