/*
 * Floating text that drifts upward and fades out, then destroys its game object after one second.
 */
using System;

[Serializable]
public class stageMessage : UnityEngine.MonoBehaviour
{
	public virtual void Start()
	{
		UnityEngine.Object.Destroy(this.gameObject, 1f);
		this.StartCoroutine_Auto(this.drawMessage());
	}

	public virtual System.Collections.IEnumerator drawMessage()
	{
		for (;;)
		{
			yield return null;
			UnityEngine.Vector3 position = this.transform.position;
			// Rises 0.1 units per second. Alpha drops 1.5 per second, so starting from 1 it
			// reaches 0 after about 0.67 s.
			position.y += UnityEngine.Time.deltaTime / 10;
			this.transform.position = position;
			UnityEngine.Color color = this.guiText.material.color;
			color.a -= UnityEngine.Time.deltaTime * 1.5f;
			this.guiText.material.color = color;
		}
	}
}
