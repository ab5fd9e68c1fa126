/*
 * Lays out one column marker per board column, using lineNote as the first and cloning it under
 * noteRoot for the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameItemRoot : Cyvotor_ComponentSingletonObject<GameItemRoot> {
	public Image lineNote;
	public Transform noteRoot;
	Transform[] notes;

	// Use this for initialization
	void Start () {
		int _columnCount = GameController.inter.gameLevel.xCount;
		notes = new Transform[_columnCount];
		for (int i = 0; i < _columnCount; i++) {
			if (i == 0) {
				notes [i] = lineNote.transform;
			} else {
				GameObject _itemNote = Instantiate (lineNote.gameObject, noteRoot);
				notes [i] = _itemNote.transform;
			}
			// Markers sit 128 units apart at y 115: three columns give x 0, 128 and 256.
			notes [i].transform.localPosition = new Vector3 ( i * 128 , 115 , 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
