using System;
using UnityEngine;

/// <summary>
/// Weighted lowpass over the z values of a width×height grid of vertices stored row by row, so the
/// vertex at (x, y) is verts[y * width + x].
/// </summary>
public class MeshBlur
{
	public int[,] myFilter { get; set; }
	public int width { get; set; }
	public int height { get; set; }
	public int offset { get; set; }
	public bool absolute { get; set; }
	
	public MeshBlur() 
	{		
		// The new array is all zeros, so until weights are set every z becomes offset.
		myFilter = new int[3,3]; // use default filter
		width = 3;
		height = 3;
		offset = 0;
		absolute = false;
		
	}
	
	public MeshBlur(int width, int height) 
	{		
		myFilter = new int[width,height];
		this.width = width;
		this.height = height;
		offset = 0;
		absolute = false;
		
	}
	
	// this is one way to apply a lowpass filter on a Vector3 array height data wise    
	public void applyFilter(Vector3[] verts, int width, int height)
	{
		    
		// protect from out of bounds filter
		
		for (int x=0;x<width;x+=1) 
		{
			
			for (int y=0;y<height;y+=1) 
			{			
				
    			// new vert z coordinate, will be average of surrounding terms w/ filter
				float newZ = 0;
				// Only weights of neighbours inside the grid are summed, so edge and corner
				// vertices are normalised by a smaller total.
				float numValid = 0; // weight of each pixel
				
				// apply filter matrix
    			
    			
				int newX = -this.width/2;
				// The kernel is centred on (x, y): with this.width 3, newX runs from -1 to 1.
				for (int filterX=0;filterX<this.width;filterX++) 
				{					
    				// check that x in range
					if ((newX + x) < width && (newX + x) >= 0) 
					{			
						int newY = -this.height/2;
						for (int filterY=0;filterY<this.height;filterY++) 
						{
                			// check that y in range
							if ((newY + y) < height && (newY + y) >= 0) 
							{
								// add z coord from the vert inside the filter range
								int index = (newY + y) * width + (newX + x);
								// verts must hold at least width * height entries.
								newZ += myFilter[filterX, filterY] * verts[index].z;
								
								// update weight							
								numValid += myFilter[filterX, filterY];
								
							}
        					
							newY += 1; // move to next y pixel
						}	
					}				
    				
					newX += 1; // move to next x pixel  
				}			
				
				
				// apply changes to the mesh verts vector 3
				Vector3 tempVert = verts[y * width + x];
				float oldZ = tempVert.z;
				
				// (prevent divide by zero, otherwise coverts to black (null))    			
				if (numValid == 0)
					numValid = 1;
				
				// only change height if the region is considered valid
				if (numValid > 0) 
				{ 
					
					// apply filter to heights (optional absolute value)
					if (this.absolute == true) 
					{
						// The absolute value is taken of the weighted sum before dividing by the
						// weights.
						newZ = Math.Abs(newZ);
					}
					newZ = (newZ / numValid) + offset; // new z coordinate (average of surround pixels)
					
					// take the new coords
    				oldZ = newZ;
				}
    			
				// apply new z value
				tempVert.z = oldZ;
				// Results are written back in place, so later vertices read neighbours that have
				// already been smoothed.
				verts[y * width + x] = tempVert;
				
			}			
		}
	}
}
