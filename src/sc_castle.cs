/*
 * Picks a castle's look from the type table using type_castle on the FightInfo object's
 * sc_fight_info. It sets the body texture and, when a roof is given, activates and textures that
 * roof. Without FightInfo the scene keeps its default look.
 */
using UnityEngine;

/// <summary>
/// Each field is an index: tex_body into tex_body, roof into roof and roof_mesh, and tex_roof into
/// tex_roof.
/// </summary>
[System.Serializable]
public class ClassCastleType {
	public int tex_body;
	public int tex_roof;
	public int roof;
	public string name;
}

public class sc_castle : MonoBehaviour {

	[SerializeField]
	MeshRenderer castle_mesh;
	[SerializeField]
	MeshRenderer[] roof_mesh;
	[SerializeField]
	Transform[] roof;
	[SerializeField]
	ClassCastleType[] type;
	[SerializeField]
	Texture2D[] tex_body;
	[SerializeField]
	Texture2D[] tex_roof;

	sc_fight_info script_fi;

	void Start () {
		// The object is looked up by name; if it is missing, CreateCastle is skipped.
		if(GameObject.Find("FightInfo"))script_fi = GameObject.Find("FightInfo").GetComponent<sc_fight_info>();
		
		if(script_fi){
			CreateCastle();
		}
	}
	void Update () {
		
	}
	void CreateCastle(){
		castle_mesh.renderer.material.mainTexture = tex_body[type[script_fi.type_castle].tex_body];
		// A roof index of 0 means no roof, so roof[0] is never activated here.
		if(type[script_fi.type_castle].roof != 0){
			roof[type[script_fi.type_castle].roof].gameObject.SetActive(true);
			roof_mesh[type[script_fi.type_castle].roof].renderer.material.mainTexture = tex_roof[type[script_fi.type_castle].tex_roof];
		}
	}
}
