/*
 * Plays thunder and flashes the scene. Over 0.7 seconds the ground, surface and background tints
 * move toward white, shaped by _lightValue. Then all three reset to white and the object is
 * removed, while the sprite fades out over 1.5 seconds.
 */
using DorvoRa;
using PathologicalGames;
using System.Collections;
using UnityEngine;

public class Thunder : MonoBehaviour, IShowAndHideAnimation
{
	[SerializeField]
	private Color _foregroundColor;

	[SerializeField]
	private Color _backgroundColor;

	[SerializeField]
	private SpriteRenderer _sprite;

	[SerializeField]
	private AnimationCurve _lightValue;

	public IEnumerator Show(float delay, SpawnPool pool = null)
	{
		Game.Sound.PlayThunder(1f);
		Material foreground = Game.Decoration.GroundMaterial;
		// These are shared materials, so every renderer using them flashes.
		Material surface = Game.Decoration.Surface.sharedMaterial;
		Material background = Game.Decoration.BackgroundGradient.sharedMaterial;
		transform.Tween(new TweenSettings<float>
		{
			EndValue = 1f,
			Duration = 0.7f,
			Easing = Ease.Curve(_lightValue),
			OnExecute = delegate(float value)
			{
				// A value of 0 gives the set color and 1 gives white; the curve decides how it
				// rises and falls.
				Color color = Color.Lerp(_foregroundColor, Color.white, value);
				foreground.SetColor("_TintColor", color);
				surface.SetColor("_TintColor", color);
				background.SetColor("_TintColor", Color.Lerp(_backgroundColor, Color.white, value));
			},
			OnComplete = delegate
			{
				// Ends on white whatever the curve's last value was.
				foreground.SetColor("_TintColor", Color.white);
				surface.SetColor("_TintColor", Color.white);
				background.SetColor("_TintColor", Color.white);
				H.DestroyOrDespawn(gameObject, pool, 0f);
			}
		});
		_sprite.TweenAlpha(new TweenSettings<float>
		{
			StartValue = 1f,
			Duration = 1.5f,
			Easing = Ease.InQuart
		});
		yield break;
	}

	public void Common()
	{
	}

	public IEnumerator Hide(float delay, SpawnPool pool, bool destroy = false)
	{
		yield break;
	}
}
