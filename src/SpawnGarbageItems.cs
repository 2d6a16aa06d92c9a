/*
 * Once the first frame ends, reads the lost item paths from the global save and spawns each one as
 * a Resources prefab. Each goes to a random unused spawn point with a random rotation. Items left
 * over when the points run out are written back to the save.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace FossilHunters
{
    public class SpawnGarbageItems : MonoBehaviour
    {
        public List<Transform> spawnPositions;

        IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();

            List<string> lost = Singleton<PlayerManager>.Instance.globalSave.GetLostItems();

            // Removing index i and then stepping i back keeps i at 0, so each pass takes the first
            // remaining item. With three items and two points, two spawn and one stays in the
            // list.
            for (int i = 0; i < lost.Count; i++)
            {
                int random = UnityEngine.Random.Range(0, spawnPositions.Count);
                Vector3 newPos = spawnPositions[random].position;

                GameObject newItem = Instantiate(Resources.Load(lost[i]) as GameObject);
                newItem.transform.position = newPos;
                newItem.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360));

                spawnPositions.RemoveAt(random);
                lost.RemoveAt(i);
                i--;

                if (spawnPositions.Count == 0)
                {
                    break;
                }
            }

            // If every item spawned, the list is empty and the save is not updated here.
            if (lost.Count > 0)
            {
                Singleton<PlayerManager>.Instance.globalSave.SetLostItems(lost);
            }
        }
    }

}
