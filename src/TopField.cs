/*
 * Slides a field layer in from polar distance 1500 and back out to it, at the camera's angle on
 * the field. Each LateUpdate keeps _ground at the camera's position and rotation. Its radius is
 * offset by this field's surface radius minus the main one, plus this object's distance from its
 * parent's origin. Start sets both surface textures.
 */
using PathologicalGames;
using DorvoRa;
using System.Collections;
using UnityEngine;

public class TopField : MonoBehaviour, IShowAndHideAnimation
{
	[SerializeField]
	private Transform _ground;

	[SerializeField]
	private MeshRenderer _surface;

	[SerializeField]
	private Texture2D _surfaceTexture;

	private FieldManager _field;

	private void Start()
	{
		_field = GetComponentInChildren<FieldManager>();
		_surface.material.SetTexture("_MainTex", _surfaceTexture);
		_surface.material.SetTexture("_BlendTex", _surfaceTexture);
	}

	private void LateUpdate()
	{
		// E.g. surface radii 1200 and 1000, with this object 300 from the origin, put the ground
		// at radius 500.
		_ground.position = Game.Field.ToCartesian(Game.Field.CameraPosition, _field.SurfaceRadius - Game.Field.SurfaceRadius + transform.localPosition.magnitude) + Vector3.forward * _ground.position.z;
		_ground.rotation = Game.Field.RotationLength(Game.Field.CameraPosition);
	}

	public IEnumerator Show(float delay, SpawnPool pool = null)
	{
		transform.Tween(new TweenSettings<float>
		{
			StartValue = 1500f,
			Duration = 0.5f,
			Delay = delay,
			Easing = Ease.OutQuad,
			AffectAxis = AffectAxis.XY,
			Prepare = true,
			OnExecute = delegate(float value)
			{
				// The angle is read from the camera at every step, so the field follows it while
				// the tween runs.
				transform.localPosition = H.PolarToCartesian(90f - Game.Field.LengthToAngle(Game.Field.CameraPosition), value);
			}
		});
		yield break;
	}

	public void Common()
	{
	}

	public IEnumerator Hide(float delay, SpawnPool pool, bool destroy = false)
	{
		transform.Tween(new TweenSettings<float>
		{
			EndValue = 1500f,
			Duration = 0.5f,
			Delay = delay,
			Easing = Ease.OutQuad,
			Prepare = true,
			OnExecute = delegate(float value)
			{
				transform.localPosition = H.PolarToCartesian(90f - Game.Field.LengthToAngle(Game.Field.CameraPosition), value);
			}
		});
		// Waits for delay plus the 0.5-second tween, so callers resume after it ends.
		yield return new WaitForSeconds(0.5f + delay);
	}
}
