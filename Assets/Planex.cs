/*
 * Clones each of the three template transforms into a Tiles strip (strasse, landschaft,
 * gegenverkehr), then destroys the templates so only the clones remain. Each FixedUpdate advances
 * all three strips through Tiles.abschnitte_z_bewegung and then sets their common speed through
 * Tempo.
 */
using UnityEngine;

[System.Serializable]
public class Planex : MonoBehaviour { 
	
	public Transform model3d_strasse;
	public Transform model3d_landschaft;
	public Transform model3d_gegenverkehr;

	public GameObject car;
	public GameObject car2;
	public GameObject car3;

	public Tiles strasse;
	public Tiles landschaft;
	public Tiles gegenverkehr;

	public Transform tempObject;
	public Transform tempObject2;
	public Transform tempObject3;
     

	public void Start()
	{
		strasse = new Tiles();
		strasse.anzahlabschnitte = 3;

		// With anzahlabschnitte 3 the loop runs for i = 1 and 2, giving two clones; for a model 20
		// units long they sit at z = 20 − 13.3 = 6.7 and 40 − 13.3 = 26.7.
		for (int i = 1; i < strasse.anzahlabschnitte; i++) 
		{        
			tempObject = (Transform)Instantiate(model3d_strasse, new Vector3(0,0,
				i * model3d_strasse.renderer.bounds.size.z - model3d_strasse.renderer.bounds.size.z / 1.5f),
				Quaternion.identity);
			strasse.abschnittsliste.Add(tempObject.gameObject);
		} 		
        
        landschaft = new Tiles();
        landschaft.anzahlabschnitte = 3;
		landschaft.landschaftswechsel = 0;
		
		for (int l = 1; l < landschaft.anzahlabschnitte; l++) 
		{        
			tempObject2 = (Transform)Instantiate(model3d_landschaft, new Vector3(model3d_landschaft.transform.position.x,
				model3d_landschaft.transform.position.y, l * model3d_landschaft.renderer.bounds.size.z - model3d_landschaft.renderer.bounds.size.z / 1.5f),
				Quaternion.identity);
			landschaft.abschnittsliste.Add(tempObject2.gameObject);
		} 	

		gegenverkehr = new Tiles();
        gegenverkehr.anzahlabschnitte = 3;
		gegenverkehr.landschaftswechsel = 0;
		
		for (int m = 1; m < gegenverkehr.anzahlabschnitte; m++) 
		{        
			// These clones get no size / 1.5 offset, so a 20-unit model lands at z = 20 and 40.
			tempObject3 = (Transform)Instantiate(model3d_gegenverkehr, new Vector3(model3d_gegenverkehr.transform.position.x,
				model3d_gegenverkehr.transform.position.y, m * model3d_gegenverkehr.renderer.bounds.size.z),
				Quaternion.identity);
			gegenverkehr.abschnittsliste.Add(tempObject3.gameObject);
		} 	

		// Templates are destroyed only after every loop has read their bounds.
		Destroy(model3d_strasse.gameObject);
		Destroy(model3d_landschaft.gameObject);
		Destroy(model3d_gegenverkehr.gameObject);
	}
	 
	public void FixedUpdate()
	{
		strasse.abschnitte_z_bewegung(); 
		landschaft.abschnitte_z_bewegung();
		gegenverkehr.abschnitte_z_bewegung();  
        
		// Speed is assigned after the move, so the first physics step moves nothing and 14 applies
		// from the next step on.
		Tempo(14);
	}

	public void Tempo(float t)
	{
		strasse.geschwindigkeit = t;
		landschaft.geschwindigkeit = t;
		gegenverkehr.geschwindigkeit = t;
	}
}
