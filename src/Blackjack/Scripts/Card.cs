using UnityEngine;

public class Card : MonoBehaviour {

	public CardDef Definition;

	Vector3 m_from;
	Vector3 m_to;
	float m_time;
	float m_elapsed;

	// No art: the face is a TextMesh reading rank and suit.
	public void TryBuild(){
		gameObject.AddComponent<TextMesh>().text = Definition.Rank + Definition.Suit;
	}

	// Lies face up (Euler(90, 0, 0)), or face down until turned.
	public void SetFlyTarget(Vector3 from, Vector3 to, float time, bool faceDown){
		m_from = from;
		m_to = to;
		m_time = time;
		m_elapsed = 0.0f;
		transform.localRotation = Quaternion.Euler(faceDown ? -90.0f : 90.0f, 0.0f, 0.0f);
	}

	void Update(){
		if(m_elapsed < m_time){
			m_elapsed += Time.deltaTime;
			transform.position = Vector3.Lerp(m_from, m_to, m_elapsed / m_time);
		}
	}
}
