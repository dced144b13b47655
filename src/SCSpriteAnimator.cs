/*
 * Steps a Uni2DSprite animation frame by frame: Next, Previous, Reset and Rand only stage a frame
 * index, and Update writes it to the animation on the next frame. Several calls in one frame build
 * on the staged index instead of rereading the animation.
 */
using UnityEngine;

public class SCSpriteAnimator : MonoBehaviour
{

	private Uni2DSpriteAnimation mAnim;
	private int frameCount;
	private int frameIndex = -1;
	private bool pendingUpdate = false;

	void Awake()
	{
		Uni2DSprite sprite = this.gameObject.GetComponent<Uni2DSprite>();

		if(sprite != null && sprite.spriteAnimation != null) {

			this.mAnim = sprite.spriteAnimation;

			if(this.mAnim != null) {
				this.frameCount = this.mAnim.FrameCount;
				this.frameIndex = this.mAnim.FrameIndex;
			}
		}
	}

	public void Reset() {

		if(this.mAnim != null) {
			this.frameIndex = 0;
			this.pendingUpdate = true;
		}

	}

	public void Next() {


		if(this.mAnim != null) {

			// Reads the current frame first so changes made elsewhere are kept, unless a change is
			// still pending; wraps from the last frame to 0.
			this.frameCount = mAnim.FrameCount;
			if(!this.pendingUpdate) {
				this.frameIndex = mAnim.FrameIndex;
			}

			this.frameIndex ++;
			if(this.frameIndex > this.frameCount - 1) {
				this.frameIndex = 0;
			}

			this.pendingUpdate = true;

		}



	}

	public void Previous() {

		if(this.mAnim != null) {

			this.frameCount = mAnim.FrameCount;
			if(!this.pendingUpdate) {
				this.frameIndex = mAnim.FrameIndex;
			}

			// For example, with 4 frames, going back from 0 gives 3.
			this.frameIndex --;
			if(this.frameIndex < 0) {
				this.frameIndex = this.frameCount - 1;
			}

			this.pendingUpdate = true;
		}
	}

	void Update() {

		if(this.pendingUpdate) {

			this.mAnim.FrameIndex = this.frameIndex;
			this.pendingUpdate = false;

		}

	}


	public void Rand() {


		// frameCount stays 0 when Awake found no animation, so Rand then does nothing; otherwise
		// Rand uses the count read last.
		if(this.frameCount > 0) {
			this.frameIndex = Random.Range(0, this.frameCount) % this.frameCount;
			this.pendingUpdate = true;
		}

	}
}
