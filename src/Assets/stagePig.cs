/*
 * Runs the flicked pig while stageControl.State is 3: a mouse or touch drag becomes an impulse
 * along the drag, and a particle trails the pig every pigInterval seconds. Collisions and triggers
 * play sounds, add fruit and bird points to stageControl.Score and ask the Control object to draw
 * a message. Update sets the left and right flags, and PlayPigAnimation reads and clears them to
 * choose which texture sequence plays on pig1Material. Touching a Toge object or leaving the view
 * sets State to 99, which stops Update's input handling and starts the game-over music; the Toge
 * path also plays a death animation on pig2Material.
 */
using System;

[Serializable]
public class stagePig : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// The scene object named "Control", found in Awake. It receives DrawMessage calls, and its
	/// AudioSource plays the game-over music.
	/// </summary>
	private UnityEngine.GameObject control;

	private UnityEngine.Touch touch;

	private UnityEngine.Vector2 curDist;

	private UnityEngine.Vector2 prevDist;

	private float delta;

	private UnityEngine.Vector2 inputPosition;

	private UnityEngine.Vector2 outputPosition;

	private float flickDistanceX;

	private float flickDistanceY;

	/// <summary>
	/// Set by a flick of at least 100 pixels; PlayPigAnimation clears each flag after playing its
	/// sequence.
	/// </summary>
	private bool leftFlag;

	private bool rightFlag;

	/// <summary>
	/// Counts down each frame in state 3. It starts at 0, so the first such frame spawns a particle
	/// at once.
	/// </summary>
	private float pigTimer;

	private float pigInterval;

	public UnityEngine.Camera playerCamera;

	/// <summary>
	/// Run of consecutive pickups of one fruit type. Picking up any other fruit type resets the
	/// other two counters.
	/// </summary>
	private int fruit1Combo;

	private int fruit2Combo;

	private int fruit3Combo;

	/// <summary>
	/// Shown while alive; PlayPigAnimation writes its textures here.
	/// </summary>
	public UnityEngine.Material pig1Material;

	/// <summary>
	/// Death material. DeadPig puts it on the renderer, so the idle loop, which keeps writing to
	/// pig1Material, is no longer seen.
	/// </summary>
	public UnityEngine.Material pig2Material;

	public UnityEngine.Texture2D pig1_1Texture;

	public UnityEngine.Texture2D pig1_2Texture;

	public UnityEngine.Texture2D pig1_3Texture;

	public UnityEngine.Texture2D pig1_4Texture;

	public UnityEngine.Texture2D pig1_5Texture;

	public UnityEngine.Texture2D pig1_6Texture;

	public UnityEngine.Texture2D pig1_7Texture;

	public UnityEngine.Texture2D pig1_8Texture;

	public UnityEngine.Texture2D pig2_1Texture;

	public UnityEngine.Texture2D pig2_2Texture;

	public UnityEngine.Texture2D pig2_3Texture;

	public UnityEngine.Texture2D pig2_4Texture;

	public UnityEngine.Texture2D pig2_5Texture;

	public UnityEngine.Texture2D pig2_6Texture;

	public UnityEngine.Texture2D pig2_7Texture;

	public UnityEngine.Texture2D pig2_8Texture;

	public UnityEngine.Texture2D pig3_1Texture;

	public UnityEngine.Texture2D pig3_2Texture;

	public UnityEngine.Texture2D pig3_3Texture;

	public UnityEngine.Texture2D pig3_4Texture;

	public UnityEngine.Texture2D pig3_5Texture;

	public UnityEngine.Texture2D pig3_6Texture;

	public UnityEngine.Texture2D pig3_7Texture;

	public UnityEngine.Texture2D pig3_8Texture;

	public UnityEngine.Texture2D pig4_1Texture;

	public UnityEngine.Texture2D pig4_2Texture;

	public UnityEngine.Texture2D pig4_3Texture;

	public UnityEngine.Texture2D pig4_4Texture;

	public UnityEngine.Texture2D pig4_5Texture;

	public UnityEngine.Texture2D pig4_6Texture;

	public UnityEngine.Texture2D pig4_7Texture;

	public UnityEngine.Texture2D pig4_8Texture;

	public UnityEngine.Texture2D pig4_9Texture;

	public UnityEngine.GameObject pigParticle;

	public UnityEngine.AudioClip bgmGameover;

	public UnityEngine.AudioClip seFly;

	public UnityEngine.AudioClip seDead1;

	public UnityEngine.AudioClip seDead2;

	public UnityEngine.AudioClip seDead3;

	public UnityEngine.AudioClip seLeaf;

	public UnityEngine.AudioClip seBlock;

	public UnityEngine.AudioClip seFlower;

	public UnityEngine.AudioClip seSpider;

	public UnityEngine.AudioClip seFruit1;

	public UnityEngine.AudioClip seFruit2;

	public UnityEngine.AudioClip seFruit3;

	public UnityEngine.AudioClip seBird;

	public stagePig()
	{
		// A particle every 0.2 s while in state 3.
		this.pigInterval = 0.2f;
	}

	public virtual void Awake()
	{
		this.control = UnityEngine.GameObject.Find("Control");
	}

	public virtual void Start()
	{
		this.fruit1Combo = 0;
		this.fruit2Combo = 0;
		this.fruit3Combo = 0;
		this.StartCoroutine_Auto(this.PlayPigAnimation());
	}

	public virtual void Update()
	{
		// Every input and particle step runs only in state 3. After any path sets State to 99,
		// this method does nothing.
		if (stageControl.State == 3)
		{
			// PF 0 reads the mouse and PF 1 reads the first touch. A press stores the start point
			// of the drag.
			if (stageControl.PF == 0 && UnityEngine.Input.GetMouseButtonDown(0))
			{
				this.inputPosition = UnityEngine.Input.mousePosition;
			}
			else
			{
				if (stageControl.PF == 1 && 1 == UnityEngine.Input.touchCount && UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began)
				{
					this.inputPosition = UnityEngine.Input.GetTouch(0).position;
					// PF is always 1 inside this branch, so only the touch position is copied.
					// This makes the start and end points equal until the release overwrites the
					// end point.
					if (stageControl.PF == 0)
					{
						this.outputPosition = UnityEngine.Input.mousePosition;
					}
					else
					{
						if (stageControl.PF == 1)
						{
							this.outputPosition = UnityEngine.Input.GetTouch(0).position;
						}
					}
				}
			}
			// In both modes the release is detected by GetMouseButtonUp(0); with PF 1 the end
			// point is taken from touch 0.
			if (UnityEngine.Input.GetMouseButtonUp(0))
			{
				if (stageControl.PF == 0)
				{
					this.outputPosition = UnityEngine.Input.mousePosition;
				}
				else
				{
					if (stageControl.PF == 1)
					{
						this.outputPosition = UnityEngine.Input.GetTouch(0).position;
					}
				}
				// Start minus end. For example, a drag from (500,300) to (350,320) gives X = 150
				// and Y = -20.
				this.flickDistanceX = this.inputPosition.x - this.outputPosition.x;
				this.flickDistanceY = this.inputPosition.y - this.outputPosition.y;
				// A horizontal drag shorter than 100 pixels leaves both flags as they were.
				// Setting one flag clears the other, so the animation coroutine drops the sequence
				// it is playing.
				if (-100 >= this.flickDistanceX)
				{
					this.leftFlag = true;
					this.rightFlag = false;
				}
				else
				{
					if (100 <= this.flickDistanceX)
					{
						this.rightFlag = true;
						this.leftFlag = false;
					}
				}
				this.audio.PlayOneShot(this.seFly);
				// Negating start minus end gives end minus start, so the impulse points along the
				// drag at one third of its pixel length. The example drag above gives (-50, 6.67,
				// 0).
				UnityEngine.Vector3 flickForce = new UnityEngine.Vector3(-this.flickDistanceX / 3, -this.flickDistanceY / 3, 0f);
				this.rigidbody.AddForce(flickForce, UnityEngine.ForceMode.Impulse);
			}
			this.pigTimer -= UnityEngine.Time.deltaTime;
			if (0 > this.pigTimer)
			{
				// The particle is placed 4 units below and 5 units ahead in z of the pig, using
				// the pig's rotation.
				UnityEngine.Object.Instantiate(this.pigParticle, new UnityEngine.Vector3(this.transform.position.x, this.transform.position.y - 4, this.transform.position.z + 5), this.transform.rotation);
				this.pigTimer = this.pigInterval;
			}
		}
	}

	public virtual void OnCollisionEnter(UnityEngine.Collision collision)
	{
		// These collision checks are separate ifs, so a tag matching more than one of them would
		// run each matching action.
		if (collision.gameObject.tag == "Leaf")
		{
			this.audio.PlayOneShot(this.seLeaf);
		}
		if (collision.gameObject.tag == "Block1_1" || collision.gameObject.tag == "Block1_2" || collision.gameObject.tag == "Block1_3" || collision.gameObject.tag == "Block1_4" || collision.gameObject.tag == "Block2_1" || collision.gameObject.tag == "Block2_2" || collision.gameObject.tag == "Block2_3" || collision.gameObject.tag == "Block2_4" || collision.gameObject.tag == "Block3_1" || collision.gameObject.tag == "Block3_2" || collision.gameObject.tag == "Block3_3" || collision.gameObject.tag == "Block3_4")
		{
			this.audio.PlayOneShot(this.seBlock);
		}
		// Requiring state 3 lets DeadPig start only once, because DeadPig sets State to 99 at
		// once.
		if (collision.gameObject.tag == "Toge" && stageControl.State == 3)
		{
			this.StartCoroutine_Auto(this.DeadPig());
		}
		if (collision.gameObject.tag == "Flower")
		{
			this.audio.PlayOneShot(this.seFlower);
			collision.gameObject.animation.Stop();
			collision.gameObject.animation.Play("alower_hiraku");
		}
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider collision)
	{
		if (collision.gameObject.tag == "Spider")
		{
			this.audio.PlayOneShot(this.seSpider);
			collision.gameObject.animation.Play("Armature_001Action");
			// Stops the pig dead without affecting later input.
			this.rigidbody.velocity = UnityEngine.Vector3.zero;
		}
		else
		{
			if (collision.gameObject.tag == "Fruit1")
			{
				this.fruit1Combo++;
				this.fruit2Combo = 0;
				this.fruit3Combo = 0;
				// Points are the base value times the run length. Three Fruit1 in a row give 100,
				// then 200 (+100 x2), then 300 (+100 x3).
				if (this.fruit1Combo <= 1)
				{
					stageControl.Score = stageControl.Score + 100;
					stageControl.messageStr = "+100";
				}
				else
				{
					stageControl.Score = stageControl.Score + 100 * this.fruit1Combo;
					stageControl.messageStr = "+100 x" + this.fruit1Combo;
				}
				// The message text travels through the static stageControl.messageStr, so it has
				// to be set before this call.
				this.control.gameObject.SendMessage("DrawMessage", this.gameObject);
				this.audio.PlayOneShot(this.seFruit1);
				// Removing the fruit keeps it from triggering again.
				UnityEngine.Object.Destroy(collision.gameObject);
			}
			else
			{
				if (collision.gameObject.tag == "Fruit2")
				{
					this.fruit2Combo++;
					this.fruit1Combo = 0;
					this.fruit3Combo = 0;
					if (this.fruit2Combo <= 1)
					{
						stageControl.Score = stageControl.Score + 200;
						stageControl.messageStr = "+200";
					}
					else
					{
						stageControl.Score = stageControl.Score + 200 * this.fruit2Combo;
						stageControl.messageStr = "+200 x" + this.fruit2Combo;
					}
					this.control.gameObject.SendMessage("DrawMessage", this.gameObject);
					this.audio.PlayOneShot(this.seFruit2);
					UnityEngine.Object.Destroy(collision.gameObject);
				}
				else
				{
					if (collision.gameObject.tag == "Fruit3")
					{
						this.fruit3Combo++;
						this.fruit1Combo = 0;
						this.fruit2Combo = 0;
						if (this.fruit3Combo <= 1)
						{
							stageControl.Score = stageControl.Score + 300;
							stageControl.messageStr = "+300";
						}
						else
						{
							stageControl.Score = stageControl.Score + 300 * this.fruit3Combo;
							stageControl.messageStr = "+300 x" + this.fruit3Combo;
						}
						this.control.gameObject.SendMessage("DrawMessage", this.gameObject);
						this.audio.PlayOneShot(this.seFruit3);
						UnityEngine.Object.Destroy(collision.gameObject);
					}
					else
					{
						if (collision.gameObject.tag == "Bird1")
						{
							// After the counter goes up, the bird's tag is renamed so it no longer
							// matches "Bird1" and cannot score again. If the count goes above 3,
							// no case matches and the tag stays "Bird1".
							stageControl.Bird = stageControl.Bird + 1;
							switch (stageControl.Bird)
							{
								case 1:
									collision.tag = "Bird2";
									break;
								case 2:
									collision.tag = "Bird3";
									break;
								case 3:
									collision.tag = "Bird4";
									break;
							}
							stageControl.Score = stageControl.Score + 1000;
							stageControl.messageStr = "+1000";
							this.control.gameObject.SendMessage("DrawMessage", this.gameObject);
							this.audio.PlayOneShot(this.seBird);
						}
					}
				}
			}
		}
	}

	public virtual void OnBecameInvisible()
	{
		// Fires when the pig's renderer leaves all cameras. The state check stops this from
		// running after a death has already set State to 99.
		if (stageControl.State == 3)
		{
			stageControl.State = 99;
			this.audio.PlayOneShot(this.seDead3);
			// The music is set not to loop, so the game-over clip plays once.
			this.control.audio.clip = this.bgmGameover;
			this.control.audio.loop = false;
			this.control.audio.Play();
		}
	}

	/// <summary>
	/// Each pass shows the next of eight idle frames and then waits 0.25 s. If a flick flag is set,
	/// an eight-frame sequence plays first at 0.1 s per frame, about 0.8 s in all. The right flag
	/// is checked first.
	/// </summary>
	public virtual System.Collections.IEnumerator PlayPigAnimation()
	{
		int loopCount = 0;
		for (;;)
		{
			switch (loopCount)
			{
				case 0:
					this.pig1Material.mainTexture = this.pig1_1Texture;
					break;
				case 1:
					this.pig1Material.mainTexture = this.pig1_2Texture;
					break;
				case 2:
					this.pig1Material.mainTexture = this.pig1_3Texture;
					break;
				case 3:
					this.pig1Material.mainTexture = this.pig1_4Texture;
					break;
				case 4:
					this.pig1Material.mainTexture = this.pig1_5Texture;
					break;
				case 5:
					this.pig1Material.mainTexture = this.pig1_6Texture;
					break;
				case 6:
					this.pig1Material.mainTexture = this.pig1_7Texture;
					break;
				case 7:
					this.pig1Material.mainTexture = this.pig1_8Texture;
					break;
			}
			loopCount++;
			if (8 <= loopCount)
			{
				loopCount = 0;
			}
			// The flag is checked again before each frame. If the opposite flick clears it partway
			// through, the remaining textures are skipped but the waits still run, and the other
			// sequence starts on the next pass.
			if (this.rightFlag)
			{
				if (this.rightFlag)
				{
					this.pig1Material.mainTexture = this.pig2_1Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				if (this.rightFlag)
				{
					this.pig1Material.mainTexture = this.pig2_2Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				if (this.rightFlag)
				{
					this.pig1Material.mainTexture = this.pig2_3Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				if (this.rightFlag)
				{
					this.pig1Material.mainTexture = this.pig2_4Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				if (this.rightFlag)
				{
					this.pig1Material.mainTexture = this.pig2_5Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				if (this.rightFlag)
				{
					this.pig1Material.mainTexture = this.pig2_6Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				if (this.rightFlag)
				{
					this.pig1Material.mainTexture = this.pig2_7Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				if (this.rightFlag)
				{
					this.pig1Material.mainTexture = this.pig2_8Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				this.rightFlag = false;
			}
			else if (this.leftFlag)
			{
				if (this.leftFlag)
				{
					this.pig1Material.mainTexture = this.pig3_1Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				if (this.leftFlag)
				{
					this.pig1Material.mainTexture = this.pig3_2Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				if (this.leftFlag)
				{
					this.pig1Material.mainTexture = this.pig3_3Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				if (this.leftFlag)
				{
					this.pig1Material.mainTexture = this.pig3_4Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				if (this.leftFlag)
				{
					this.pig1Material.mainTexture = this.pig3_5Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				if (this.leftFlag)
				{
					this.pig1Material.mainTexture = this.pig3_6Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				if (this.leftFlag)
				{
					this.pig1Material.mainTexture = this.pig3_7Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				if (this.leftFlag)
				{
					this.pig1Material.mainTexture = this.pig3_8Texture;
				}
				yield return new UnityEngine.WaitForSeconds(0.1f);
				this.leftFlag = false;
			}
			yield return new UnityEngine.WaitForSeconds(0.25f);
		}
	}

	public virtual System.Collections.IEnumerator DeadPig()
	{
		stageControl.State = 99;
		this.audio.PlayOneShot(this.seDead1);
		// Switching material detaches the pig from the idle and flick textures, which keep being
		// written to pig1Material.
		this.gameObject.renderer.material = this.pig2Material;
		this.pig2Material.mainTexture = this.pig4_1Texture;
		// Four frames at 0.15 s plus a 0.5 s hold give about 1.1 s before the fall.
		yield return new UnityEngine.WaitForSeconds(0.15f);
		this.pig2Material.mainTexture = this.pig4_2Texture;
		yield return new UnityEngine.WaitForSeconds(0.15f);
		this.pig2Material.mainTexture = this.pig4_3Texture;
		yield return new UnityEngine.WaitForSeconds(0.15f);
		this.pig2Material.mainTexture = this.pig4_4Texture;
		yield return new UnityEngine.WaitForSeconds(0.15f);
		this.pig2Material.mainTexture = this.pig4_5Texture;
		yield return new UnityEngine.WaitForSeconds(0.5f);
		// The State is set to 99 again here after the 1.1 s wait.
		stageControl.State = 99;
		UnityEngine.Vector3 localPosition = this.transform.localPosition;
		// The pig is moved to local z -60 and then pushed down by a downward impulse of 75.
		localPosition.z = -60;
		this.transform.localPosition = localPosition;
		UnityEngine.Vector3 fallForce = new UnityEngine.Vector3(0, -75, 0);
		this.rigidbody.AddForce(fallForce, UnityEngine.ForceMode.Impulse);
		this.audio.PlayOneShot(this.seDead2);
		this.control.audio.clip = this.bgmGameover;
		this.control.audio.loop = false;
		this.control.audio.Play();
		int loopCount = 0;
		// Loops the four falling frames at 0.1 s each for as long as the coroutine runs.
		for (;;)
		{
			switch (loopCount)
			{
				case 0:
					this.pig2Material.mainTexture = this.pig4_6Texture;
					break;
				case 1:
					this.pig2Material.mainTexture = this.pig4_7Texture;
					break;
				case 2:
					this.pig2Material.mainTexture = this.pig4_8Texture;
					break;
				case 3:
					this.pig2Material.mainTexture = this.pig4_9Texture;
					break;
			}
			loopCount++;
			if (4 <= loopCount)
			{
				loopCount = 0;
			}
			yield return new UnityEngine.WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Plays the eight idle frames once on pig2Material at 0.1 s each, about 0.8 s, and then ends.
	/// </summary>
	public virtual System.Collections.IEnumerator ClearPigAnimation()
	{
		this.pig2Material.mainTexture = this.pig1_1Texture;
		yield return new UnityEngine.WaitForSeconds(0.1f);
		this.pig2Material.mainTexture = this.pig1_2Texture;
		yield return new UnityEngine.WaitForSeconds(0.1f);
		this.pig2Material.mainTexture = this.pig1_3Texture;
		yield return new UnityEngine.WaitForSeconds(0.1f);
		this.pig2Material.mainTexture = this.pig1_4Texture;
		yield return new UnityEngine.WaitForSeconds(0.1f);
		this.pig2Material.mainTexture = this.pig1_5Texture;
		yield return new UnityEngine.WaitForSeconds(0.1f);
		this.pig2Material.mainTexture = this.pig1_6Texture;
		yield return new UnityEngine.WaitForSeconds(0.1f);
		this.pig2Material.mainTexture = this.pig1_7Texture;
		yield return new UnityEngine.WaitForSeconds(0.1f);
		this.pig2Material.mainTexture = this.pig1_8Texture;
		yield return new UnityEngine.WaitForSeconds(0.1f);
	}
}
