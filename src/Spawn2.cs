/*
 * Builds bodies from a list of trait rows rather than random picks. Start parses spawnList,
 * shuffles the rows, spawns maxSpawn minds on a ring, and then spawns a player that reuses one of
 * those rows. The second SpawnMind breeds a mind from two parents. SpawnBody is the shared step
 * that turns traits into a body and records it in allSpawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spawn2 : MonoBehaviour {
	
	public TextAsset spawnList;
	public Camera theCamera;
	public GameObject[] mateMesh;
	public Color[] mateColour;
	public Material[] mateVoiceImg;
	public AudioClip[] mateVoiceSfx;
	public float spawnDist = 10;
	public int maxSpawn = 54;
	
	private int[][] spawnConfig;
	private List<GameObject> allSpawn;
	
	
	// Use this for initialization
	void Start () {
		allSpawn = new List<GameObject>();
		
		// Empty lines, such as the one after a trailing newline, are skipped.
		string[] lines = spawnList.text.Split(new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		
		// Each line is parsed as comma-separated integers, with colour, shape and voice in the
		// first three fields. A field that is not an integer makes int.Parse throw.
		spawnConfig = new int[lines.Length][];
		for(var j=0;j<lines.Length;j++){
			string[] fields = lines[j].Split(',');
			spawnConfig[j] = new int[fields.Length];
			for(var k=0;k<fields.Length;k++){
				spawnConfig[j][k] = int.Parse(fields[k]);	
			}
		}
		
		// This shuffles the rows in place. r runs from i to the last row, because the int form of
		// Random.Range excludes its maximum.
		for (int i = 0; i < spawnConfig.Length; i++) {
	            int[] tmp = spawnConfig[i];
	            int r = Random.Range(i, spawnConfig.Length);
	            spawnConfig[i] = spawnConfig[r];
	            spawnConfig[r] = tmp;
	    }
		
		for(var i=0;i<maxSpawn;i++){
			SpawnMind(false, i);
		}
		// The player's index maps to a row an ordinary mind already used, so it starts with a
		// twin. removeOneDupe then deletes one body that shares its traits.
		SpawnMind(true, Random.Range(0, maxSpawn));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SpawnMind(bool isPlayer, int index){
		// Rows repeat when maxSpawn exceeds the row count. With 20 rows, index 25 uses row 5.
		var i = index % spawnConfig.Length;
		Mind newMind = new Mind();
		Trait tempTrait = new Trait();
		tempTrait.theColour = (TraitColour) spawnConfig[i][0];
		tempTrait.theShape = (TraitShape) spawnConfig[i][1];
		tempTrait.theVoice = (TraitVoice) spawnConfig[i][2];
		
		newMind.setMyTraits(tempTrait);
		
		
		// 360/maxSpawn is integer division. With 54 it is 6, so body k sits near 6k degrees, and
		// the jitter Random.Range(-6, 6)/4 adds -1, 0 or 1 degree.
		var quat = Quaternion.AngleAxis(index * (360/maxSpawn) + Random.Range(-(360/maxSpawn), (360/maxSpawn))/4, Vector3.forward);
        var placeTemp = Vector3.up * spawnDist;
		if(isPlayer)
			placeTemp = Vector3.up * (spawnDist * 0.8f);
        placeTemp = quat * placeTemp;  

		var newBody = SpawnBody(newMind, placeTemp);
		
		if(isPlayer){
			newBody.GetComponent<Body>().isPlayer = true;
			newBody.GetComponent<Body>().theCamera = theCamera.gameObject;	
			newBody.GetComponent<Body>().theCamera.GetComponent<SmoothFollow2DC>().target = newBody.transform;
			removeOneDupe(newBody);
		}else{
			newBody.GetComponent<Body>().isPlayer = false;
			newBody.GetComponent<Body>().theCamera = null;
		}
		newBody.GetComponent<Body>().theSpawner = gameObject;
		newBody.GetComponent<Body>().gravSource = gameObject;
		Debug.Log(newBody.GetComponent<Body>().theVoice);
	}
	
	/// <summary>
	/// The child's traits come from both parents' minds, and its body appears halfway between them
	/// at z 0.
	/// </summary>
	public void SpawnMind(bool isPlayer, GameObject parent1, GameObject parent2){
		Mind newMind = new Mind();
		
		newMind.inheritMyTraits(parent1.GetComponent<Body>().theMind.myTraits, parent2.GetComponent<Body>().theMind.myTraits);
		
		var placeTemp = new Vector3(parent1.transform.position.x+(parent2.transform.position.x - parent1.transform.position.x)/2,
									parent1.transform.position.y+(parent2.transform.position.y - parent1.transform.position.y)/2, 0);
		var newBody = SpawnBody(newMind, placeTemp);
		if(isPlayer){
			newBody.GetComponent<Body>().isPlayer = true;
			newBody.GetComponent<Body>().theCamera = theCamera.gameObject;	
			newBody.GetComponent<Body>().theCamera.GetComponent<SmoothFollow2DC>().target = newBody.transform;
			removeOneDupe(newBody);
		}else{
			newBody.GetComponent<Body>().isPlayer = false;
			newBody.GetComponent<Body>().theCamera = null;
		}
		newBody.GetComponent<Body>().theSpawner = gameObject;
		newBody.GetComponent<Body>().gravSource = gameObject;
	}
	
	
	/// <summary>
	/// Trait values 1 to 3 map to array slots 0 to 2, so all three traits must be set before this
	/// runs.
	/// </summary>
	private GameObject SpawnBody(Mind newMind, Vector3 placeTemp){
		var newBody = Instantiate(mateMesh[(int)newMind.myTraits.theShape-1], placeTemp, transform.rotation) as GameObject;	
		
		Debug.Log(newBody+" - "+newBody.GetComponent<Body>());
		newBody.GetComponent<Body>().theMind = newMind;
		newBody.renderer.material.color = mateColour[(int)newMind.myTraits.theColour-1];
		foreach(Transform child in newBody.transform){
		    if(child.gameObject.name == "Voice"){
				Debug.Log(child.gameObject);
				newBody.GetComponent<Body>().theVoice = child.gameObject;
				Debug.Log(newBody.GetComponent<Body>().theVoice);
			}
		}
		newBody.GetComponent<Body>().theVoice.renderer.material = mateVoiceImg[(int)newMind.myTraits.theVoice-1];
		
		allSpawn.Add(newBody);
		
		return newBody;
	}
	
	/// <summary>
	/// Destroys the first other body in allSpawn whose colour, shape and voice all equal the
	/// keeper's and takes it out of the list. It also drops entries Unity reports as null after
	/// being destroyed elsewhere.
	/// </summary>
	private void removeOneDupe(GameObject keeper){
		Trait keeperTrait = keeper.GetComponent<Body>().theMind.myTraits;
		var removed = false;
		for(var i=0;i<allSpawn.Count;i++){
			Trait otherTrait = allSpawn[i].GetComponent<Body>().theMind.myTraits;
			if(allSpawn[i] != keeper &&
				otherTrait.theColour == keeperTrait.theColour && 
				otherTrait.theShape == keeperTrait.theShape &&
				otherTrait.theVoice == keeperTrait.theVoice &&
				 !removed){
				Destroy(allSpawn[i]);
				allSpawn.RemoveAt(i);
				removed = true;
			}
			else if(allSpawn[i] == null)
				allSpawn.RemoveAt(i);
		}
	}
}
