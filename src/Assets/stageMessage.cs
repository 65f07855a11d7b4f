using System;

[Serializable]
public class stageMessage : UnityEngine.MonoBehaviour
{
	public stageMessage()
	{
	}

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
			float newY = this.transform.position.y + UnityEngine.Time.deltaTime / 10;
			UnityEngine.Vector3 position = this.transform.position;
			position.y = newY;
			this.transform.position = position;
			float newAlpha = this.guiText.material.color.a - UnityEngine.Time.deltaTime * 1.5f;
			UnityEngine.Color color = this.guiText.material.color;
			color.a = newAlpha;
			this.guiText.material.color = color;
		}
	}
}
