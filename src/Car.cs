/*
 * A marker component carrying nCash, which the scene sets to 5 on the car.
 */
using UnityEngine;

public class Car : MonoBehaviour 
{
	public int nCash;
}
