/*
 * At Start, creates one dwarf object per owned dwarf, up to fifteen, scattered randomly around a
 * parent object.
 */
using UnityEngine;

public class DwarfSpawn : MonoBehaviour
{
	public GameObject Persistance;
	public Persistance PersistanceScript;

	public GameObject Dwarf;
	public GameObject DwarfParent;

    public int DwarvesToSpawn;

	// Start is called before the first frame update
	void Start()
	{
		Persistance = GameObject.Find("Persistance");
		PersistanceScript = Persistance.GetComponent<Persistance>();
		
		Spawn(PersistanceScript.Dwarves);
	}

	void Spawn(int Dwarves)
	{
        // For example, 40 dwarves spawn 15, 3 spawn 3, and zero or a negative count spawns none.
        if (Dwarves >= 15)
        {
            DwarvesToSpawn = 15;
        }
        else
        {
            DwarvesToSpawn = Dwarves;
        }

		for (int i = 0; i < DwarvesToSpawn; i++)
		{
			Debug.Log(i.ToString() + Dwarves.ToString());
			// Offsets reach up to 200 units sideways and 25 units vertically from the parent,
			// which also becomes each clone's parent.
			float XSpawn = Random.Range(-200.0f, 200);
			float YSpawn = Random.Range(-25f, 25f);
			Instantiate(Dwarf, DwarfParent.transform.position + new Vector3(XSpawn,YSpawn,0), transform.rotation, DwarfParent.transform);
		}
	}
}
