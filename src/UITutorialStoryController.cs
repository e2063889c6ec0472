/*
 * Base for scripted tutorial animations: Start calls the subclass's PlayTutorialStory, and the
 * subclass sets isDone when finished. Each helper has an immediate overload and a tweened overload
 * with a duration.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class UITutorialStoryController : MonoBehaviour
{
	public bool isDone
	{
		get;
		protected set;
	}

	private void Start()
	{
		this.PlayTutorialStory();
	}

	public abstract void PlayTutorialStory();

	protected void SetImageAlpha(Image image, float a)
	{
		image.color = new Color(image.color.r, image.color.g, image.color.b, a);
	}

	protected void SetImageAlpha(Image image, float a, float duration)
	{
		// The target colour keeps the red, green and blue values read at call time and changes
		// only alpha.
		Go.to(image, duration, new GoTweenConfig().colorProp("color", new Color(image.color.r, image.color.g, image.color.b, a), false));
	}

	protected void SetRectRotation(RectTransform rect, float z)
	{
		rect.localRotation = Quaternion.Euler(0f, 0f, z);
	}

	protected void SetRectRotation(RectTransform rect, float z, float duration, GoEaseType easeType = GoEaseType.Linear)
	{
		Go.to(rect, duration, new GoTweenConfig().localRotation(new Vector3(0f, 0f, z), false).setEaseType(easeType));
	}

	protected void SetRectPosition(RectTransform rect, Vector3 position)
	{
		rect.localPosition = position;
	}

	protected void SetRectPosition(RectTransform rect, Vector3 position, float duration, GoEaseType easeType = GoEaseType.Linear)
	{
		Go.to(rect, duration, new GoTweenConfig().localPosition(position, false).setEaseType(easeType));
	}

	protected void SetRectScale(RectTransform rect, float scale)
	{
		rect.localScale = Vector3.one * scale;
	}

	protected void SetRectScale(RectTransform rect, float scale, float duration, GoEaseType easeType = GoEaseType.Linear)
	{
		Go.to(rect, duration, new GoTweenConfig().scale(scale, false).setEaseType(easeType));
	}
}
