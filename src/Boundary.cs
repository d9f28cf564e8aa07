/*
 * Holds serializable x and z limits as four plain float fields.
 */
using System;
 
[Serializable]
public class Boundary
{
	public float xMin, xMax, zMin, zMax;
}
