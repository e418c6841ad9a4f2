/*
 * Runs three endless title animations with GoKit tweens; each one flips its EffectFlg entry and
 * calls itself again when a tween completes. ManSprite[0] rocks between z rotations of 1 and -1,
 * ManSprite[1] moves 10 units up and down over 0.8 seconds, and ManSprite[2] shrinks to 0.8 scale
 * and grows back. ManSprite and EffectFlg each need at least three entries.
 */
using UnityEngine;

public class TitleEfect : MonoBehaviour {

	public tk2dSprite[] ManSprite;
	public bool[] EffectFlg;
	
	// Use this for initialization
	void Start ()
	{
		ManEffect1();
		ManEffect2();
		
		ManEffect3();
	}
	
	private void ManEffect1()
	{
		if(EffectFlg[0] == false)
		{
			Go.to(ManSprite[0].transform, 0.5f, new GoTweenConfig()
			.rotation( new Vector3(0.0f, 0.0f , 1.0f) , false)
			.onComplete(c =>{
				EffectFlg[0] = true;
				ManEffect1();
			}));
		}
		
		if(EffectFlg[0] == true)
		{
			Go.to(ManSprite[0].transform, 0.5f, new GoTweenConfig()
			.rotation( new Vector3(0.0f, 0.0f , -1.0f) , false)
			.onComplete(c =>{
				EffectFlg[0] = false;
				ManEffect1();
			}));
		}
		
	}
	
	private void ManEffect2()
	{
		if(EffectFlg[1] == false)
		{
			// The target is computed from the position when the tween starts, so each leg is
			// relative to where the sprite is at that moment.
			Go.to(ManSprite[1].transform, 0.8f, new GoTweenConfig()
			.position( new Vector3(ManSprite[1].transform.position.x, ManSprite[1].transform.position.y + 10.0f , ManSprite[1].transform.position.z) , false)
			.onComplete(c =>{
				EffectFlg[1] = true;
				ManEffect2();
			}));
		}
		
		if(EffectFlg[1] == true)
		{
			Go.to(ManSprite[1].transform, 0.8f, new GoTweenConfig()
			.position( new Vector3(ManSprite[1].transform.position.x, ManSprite[1].transform.position.y - 10.0f , ManSprite[1].transform.position.z) , false)
			.onComplete(c =>{
				EffectFlg[1] = false;
				ManEffect2();
			}));
		}
		
	}
	
	private void ManEffect3()
	{
		if(EffectFlg[2] == false)
		{
			Go.to(ManSprite[2].transform, 0.5f, new GoTweenConfig()
			.scale( new Vector3(0.8f, 0.8f , 1.0f) , false)
			.onComplete(c =>{
				EffectFlg[2] = true;
				ManEffect3();
			}));
		}
		
		if(EffectFlg[2] == true)
		{
			Go.to(ManSprite[2].transform, 0.5f, new GoTweenConfig()
			.scale( new Vector3(1.0f, 1.0f , 1.0f) , false)
			.onComplete(c =>{
				EffectFlg[2] = false;
				ManEffect3();
			}));
		}
		
	}
}
