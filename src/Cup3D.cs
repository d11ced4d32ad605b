/*
 * Colours a 3D cup by the medal it stands for, through the colour of its child mesh's material.
 */
using UnityEngine;

public class Cup3D : MonoBehaviour {
	Transform m_trans;
	
	Transform trans {
		get {
			if(m_trans == null){
				m_trans = transform;	
			}
			return m_trans;
		}
	}
	
	Material mat;
	Material material{
		get{
			if(mat == null){
				// This is the shared material, so every renderer using it changes colour too.
				// Inactive ones too: SetCup runs before the hidden cup is shown again.
				mat = GetComponentInChildren<MeshRenderer>(true).sharedMaterial;
			}
			return mat;
		}
	}
	
	[SerializeField]
	Color gold = Color.yellow;
	
	[SerializeField]
	Color silver = Color.gray;
	
	[SerializeField]
	Color bronz = Color.white;
	
	[SerializeField]
	float rotateSpeed = 2f;
	
	[SerializeField]
	float opacitySpeed = 1f;
	
	const string colorVal = "_Color";
	
	TweenPosition tweenPos;
	
	float rotationLeft = 360f;
	
	Camera m_uiCam;
	Camera uiCamera{
		get{
			if(m_uiCam == null){
				m_uiCam = NGUITools.FindCameraForLayer(Layers.UI);
			}
			return m_uiCam;
		}
	}
	
	bool isFirst = true;
	
	/// <summary>
	/// Gold, Silver and Bronz take their inspector colours; any other value hides the cup's object.
	/// </summary>
	public void SetCup(CupType cup){
		Color c = Color.white;
		if(cup.Equals(CupType.Gold)){
			c = gold;
		} else if(cup.Equals(CupType.Silver)){
			c = silver;
		} else if(cup.Equals(CupType.Bronz)){
			c = bronz;
		} else {
			gameObject.SetActive(false);
		}
		// Alpha is always reset to zero, so the cup starts fully transparent whatever medal was
		// picked.
		c.a = 0f;
		material.SetColor(colorVal, c);
	}
}
