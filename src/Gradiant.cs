/*
 * Rotates its object about z, one degree every two frames.
 */
using UnityEngine;

public class Gradiant : MonoBehaviour {

	int i;
	int Rotation_cnt;

	void Start ()
	{
	}
	
	void Update ()
	{
		i++;
		Rotation_cnt = i/2;
		transform.rotation = Quaternion.Euler(0, 0, Rotation_cnt);
	}
}
