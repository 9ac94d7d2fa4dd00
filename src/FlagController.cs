using UnityEngine;

/// <summary>
/// Контроллер флажка.
/// </summary>
public class FlagController : MonoBehaviour {
	/// <summary>
	/// Текст.
	/// </summary>
	public DNBitmapText text;

	/// <summary>
	/// Изображение спрайта.
	/// </summary>
	public SpriteRenderer sprite;

	/// <summary>
	/// Разворот влево.
	/// </summary>
	public void Flip() {
		// This resets to an absolute value rather than toggling, so a second call does not undo
		// the sprite flip. It does mirror the text back.
		sprite.transform.localScale = new Vector3(-1, 1, 1);
		text.transform.localPosition = new Vector3(-text.transform.localPosition.x, text.transform.localPosition.y, text.transform.localPosition.z);
	}
}
