/*
 * Moves party sprites into a chain behind a leader. CharacterMove calls Go.to for PartySprite[0],
 * [1] and [2] in turn, each with 0.1 seconds and a 0.2 second wait between calls. Each target's x
 * and y come from the sprite ahead (MomotarouSprite for the first), while z stays the moving
 * sprite's own.
 */
using UnityEngine;
using System.Collections;

public class PartyMove : MonoBehaviour {
	
	
	public tk2dSprite MomotarouSprite;
	/// <summary>
	/// Needs at least three entries; index 0 follows MomotarouSprite and each later index follows
	/// the one before it.
	/// </summary>
	public tk2dSprite[] PartySprite;
	
	// Use this for initialization
	void Start () {
	}
	
	IEnumerator CharacterMove(){
		Go.to( PartySprite[0].transform, 0.1F, new GoTweenConfig().localPosition( new Vector3( MomotarouSprite.transform.localPosition.x, MomotarouSprite.transform.localPosition.y, PartySprite[0].transform.localPosition.z ), false ).onComplete( c => 
		                                                                                                                                       {
		}));
		yield return new WaitForSeconds (0.2f);
		// PartySprite[0]'s position is read when this line runs, 0.2 seconds after its own call,
		// so the target is wherever that sprite stands at that moment.
		Go.to( PartySprite[1].transform, 0.1F, new GoTweenConfig().localPosition( new Vector3( PartySprite[0].transform.localPosition.x, PartySprite[0].transform.localPosition.y, PartySprite[1].transform.localPosition.z ), false ).onComplete( c => 
		                                                                                                                                       {
		}));
		yield return new WaitForSeconds (0.2f);
		Go.to( PartySprite[2].transform, 0.1F, new GoTweenConfig().localPosition( new Vector3( PartySprite[1].transform.localPosition.x, PartySprite[1].transform.localPosition.y, PartySprite[2].transform.localPosition.z ), false ).onComplete( c => 
		                                                                                                                                       {
		}));
	}
}
