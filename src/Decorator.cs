/*
 * Switches the scene to one visual theme. Show sets the ambient music and starts parallel blends:
 * the surface and background textures, a recoloured copy of the ground rising into place, and
 * tweens of the contre-jour power and obstacle shine toward this theme's values. It then raises
 * ShowEvent. Hide only raises HideEvent. Spawner components subscribe to these events and use Pool
 * to place or remove the theme's decorations.
 */
using DorvoRa;
using PathologicalGames;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Decorator : MonoBehaviour {

	public event Action ShowEvent;
	public event Action HideEvent;

	[SerializeField]
	private Sprite _backgroundGradient;
	[SerializeField]
	private Color _groundColor;
	[SerializeField]
	private Texture2D _surface;
	[SerializeField]
	public AudioClip Ambient;
	[SerializeField]
	private float AmbientVolume;
  [SerializeField]
	private float _blendBackgroundTime;
  [SerializeField]
  private float _contreJourPower;
  public float ContreJourPower
  {
    get { return _contreJourPower; }
  }
  public DecorationType Type;
	public SpawnPool Pool;
	public Color ScoreColor;
	public float ObstacleShines;
	private Queue<GameObject> _decorations;

	public void Show() {
		Game.Music.SetClip(Ambient, AmbientVolume);
		ChangeBackground();
		NotifyShow();
	}

	private void ChangeBackground() {
    // Each blend runs as its own coroutine on this object, so all of them advance together over
    // _blendBackgroundTime instead of one after another.
    StartCoroutine(SwitchTextures(Game.Decoration.Surface, _surface));
    StartCoroutine(SwitchTextures(Game.Decoration.BackgroundGradient, _backgroundGradient.texture));
    StartCoroutine(ShowGround());
    ChangeContrePower();
    ChangeObstacleShines();
  }

  private void ChangeObstacleShines()
  {
    // Starting from the value stored in Game.Decoration lets a new theme continue from wherever
    // the previous tween left off.
    MiratraTween.Tween<Decorator, float>(this, new TweenSettings<float>()
    {
      StartValue = Game.Decoration.ObstacleShineValue,
      EndValue = ObstacleShines,
      Duration = 0.5f,
      OnExecute = value => { Game.Decoration.ObstacleShineValue = value; }
    });
  }

  private void ChangeContrePower()
  {
    MiratraTween.Tween<Decorator, float>(this, new TweenSettings<float>()
    {
      StartValue = Game.Decoration.CurrentContrejour,
      EndValue = _contreJourPower,
      Duration = _blendBackgroundTime,
      OnExecute = value =>
      {
        // Every registered contre-jour material gets the same value at each step.
        foreach (var material in Game.Decoration.ContrejourMaterials)
        {
          material.SetFloat("_ContrePower", value);
        }
      } 
    });
  }

  private IEnumerator ShowGround() {
		GameObject previousGround = Game.Decoration.Ground;

    // The current ground is cloned rather than recoloured in place, so the old one stays visible
    // while the copy rises over it.
    GameObject newGround = Instantiate(previousGround);
    foreach(var child in newGround.GetComponentsInChildren<SpriteRenderer>())
    {
      child.color = _groundColor;
    }
    
    newGround.name = previousGround.name;
    newGround.transform.SetParent(previousGround.transform.parent, false);
    // z = -1 keeps the copy in front of the old ground during the blend; it is set back to 0 after
    // the blend time.
    newGround.transform.position = new Vector3(newGround.transform.position.x, newGround.transform.position.y, -1);
		// Game.Decoration.Ground points to the copy at once, so a theme switch during this blend
		// clones the copy.
		Game.Decoration.Ground = newGround;

		// Rises from GroundOccurrenceDepth below the old ground's local position up to that
		// position, and destroys the old ground on completion.
		MiratraTween.TweenLocalPosition(newGround.transform, new TweenSettings<Vector3>() {
			StartValue = previousGround.transform.localPosition + Vector3.down * Game.Decoration.GroundOccurrenceDepth,
			EndValue = previousGround.transform.localPosition,
			Duration = _blendBackgroundTime,
			Easing = Ease.OutQuint,
			AffectAxis = AffectAxis.XY,
			OnComplete = () => {
        Destroy(previousGround);
			}
		});

    MiratraTween.TweenAlpha(newGround, new TweenSettings<float>(){
        EndValue = 1f,
        Duration = _blendBackgroundTime,
        Easing = Ease.OutQuad
      });

    yield return new WaitForSeconds(_blendBackgroundTime);

    newGround.transform.position = new Vector3(newGround.transform.position.x, newGround.transform.position.y, 0);
  }

	private IEnumerator SwitchTextures(Renderer renderer, Texture2D newTexture) {
		MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();
		renderer.GetPropertyBlock(propertyBlock);
		Texture currentTexture = propertyBlock.GetTexture("_MainTex");

		propertyBlock.Clear();
		// When the block has no _MainTex yet (null), the new texture fills both slots, so the
		// first switch shows no visible transition.
		propertyBlock.AddTexture("_BlendTex", currentTexture ?? newTexture);
		propertyBlock.AddTexture("_MainTex", newTexture);

		float elapsedTime = 0;
		while (elapsedTime < _blendBackgroundTime) {
			elapsedTime += Time.deltaTime;
			// _Blend falls from 1 toward 0. For example, with a 2 s blend time, 0.5 s in it is 1 -
			// 0.5/2 = 0.75. With a blend time of 0 the loop never runs and the block is never
			// applied.
			propertyBlock.AddFloat("_Blend", 1 - (elapsedTime / _blendBackgroundTime));
			renderer.SetPropertyBlock(propertyBlock);
			yield return null;
		}
	}

	public void Hide() {
		NotifyHide();
	}

	private void NotifyShow() {
		// The null checks let Show and Hide run when no spawner has subscribed.
		if (ShowEvent != null) {
			ShowEvent();
		}
	}

	private void NotifyHide() {
		if (HideEvent != null) {
			HideEvent();
		}
	}
}
