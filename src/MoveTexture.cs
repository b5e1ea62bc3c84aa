/*
 * Scrolls the material's main texture offset every frame on the enabled axes, by a fixed amount
 * per axis.
 */
using UnityEngine;


public class MoveTexture : MonoBehaviour {

	public bool enableXMovement;
	public bool enableYMovement;

	public float xOffsetSpeed;
	public float yOffsetSpeed;

	private void Update() {
		// The speeds are added once per frame and are not scaled by frame time, so the scroll rate
		// follows the frame rate.
		this.renderer.material.mainTextureOffset = new Vector2(this.enableXMovement ? (this.renderer.material.mainTextureOffset.x + this.xOffsetSpeed) : this.renderer.material.mainTextureOffset.x,
	                                                       this.enableYMovement ? (this.renderer.material.mainTextureOffset.y + this.yOffsetSpeed) : this.renderer.material.mainTextureOffset.y);
	}

}
