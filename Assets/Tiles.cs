/*
 * Moves a list of tiles toward negative z each call and, once a tile reaches z_neustartpunkt,
 * jumps it forward one tile length so the strip repeats endlessly.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Tiles{
	public ArrayList abschnittsliste = new ArrayList();
	public float pos;
	public float letztepos;
	public int i;
	public float streckenabschnittlaenge = 10;
	public float geschwindigkeit;
	public float anzahlabschnitte = 18;
	public float z_neustartpunkt = -38;
	public int landschaftswechsel;
	public bool neustart;

	public void abschnitte_z_bewegung()
	{
		foreach (GameObject tile in abschnittsliste) 
			{
				
				float schritt = geschwindigkeit * Time.deltaTime;
				Vector3 position = tile.transform.position;
	
				if(tile.transform.position.z > z_neustartpunkt)
				{
					position.z -= schritt;
					tile.transform.position = position;
					neustart = false;
				}
				else
				{
					neustart = true;
					pos = tile.transform.position.z;
					// pos takes the larger of this tile's z and letztepos, the z of the tile
					// handled just before, carried over between calls, so the tile lands one
					// length beyond it.
					if(pos <= letztepos) pos = letztepos; else pos = tile.transform.position.z;
					i++;
					// With anzahlabschnitte 3 the test is i % 2 == 1, so the 1st, 3rd and 5th
					// recycles also subtract this step.
					if(i % (anzahlabschnitte - 1) == 1) 
						position.z = pos + tile.renderer.bounds.size.z - schritt;
					else	 
						position.z = pos + tile.renderer.bounds.size.z;
					tile.transform.position = position;
					
					if(landschaftswechsel > 0) landschaftswechsel_xachse(tile, landschaftswechsel);
				}	
				
				letztepos = tile.transform.position.z;
			}
	}

	private void landschaftswechsel_xachse(GameObject obj, int anzahl)
	{
        Vector3 position = obj.transform.position;
        // Random.Range with ints excludes the maximum, so anzahl 3 gives x of 0, −600 or −1200.
        position.x = Random.Range (0,anzahl) * -600;
        obj.transform.position = position;
	}
}
