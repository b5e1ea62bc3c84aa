using UnityEngine;



public class AnimationController : MonoBehaviour {

	public Animation [] animations;

	/// <summary>
	/// Animations are collected only here; call updateAnimationObjs after children are added or
	/// removed.
	/// </summary>
	public void Start() {
		this.findAnimationObjs ();
	}

	private void findAnimationObjs() {
		this.animations = this.gameObject.GetComponentsInChildren<Animation>();
	}

	public void updateAnimationObjs() {
		this.animations = null;
		this.findAnimationObjs ();
	}

	public void crossFade(string animationName) {
		if (this.animations != null)
		{
			for(int i=0 ; i<this.animations.Length ; i++) {
				// Objects without a state named animationName are skipped, so one name can fade only
				// the objects that have it.
				if(this.animations[i] != null && this.animations[i][animationName] != null) {
					this.animations[i].CrossFade(animationName);
				}
			}
		}
	}

	public void stop() {
		if (this.animations != null)
		{
			for(int i=0 ; i<this.animations.Length ; i++) {
				if(this.animations[i] != null) {
					this.animations[i].Stop();
				}
			}
		}
	}
}
