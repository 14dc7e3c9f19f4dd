using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class LevelPerDistance
{
    public float _distance;
    public List<GameObject> _Levels;
}
public class LevelSwapper : MonoBehaviour {
   public List<LevelPerDistance> _Levels;
    public List<LevelPerDistance> _Levels_Ref;
    void Start () {
		
	}
    public void ResetLevels()
    {
        for(int index =0;index <_Levels.Count;index++)
        {
            for (int index1 = 0; index1 < _Levels[index]._Levels.Count; index1++)
            {
                // Each slot is refilled from the same group of the reference list by index, so that
                // group needs at least as many items.
                _Levels[index]._Levels[index1]= _Levels_Ref[index]._Levels[index1];
            }
            for (int index1 = 0; index1 < _Levels[index]._Levels.Count; index1++)
            {
                // Parks pooled segments at a fixed X so they stay out of view until picked.
                _Levels[index]._Levels[index1].transform.position = new Vector3(-94.9f, 0, 0);
            }
        }
    }
    public GameObject GetLevel(float distance,float minDistance, GameObject replacer)
    {
        // The int Range excludes its upper bound, so every group and every level can be picked.
        int l_GroupIndex = Random.Range(0, _Levels.Count);
        int l_LevelIndex = Random.Range(0, _Levels[l_GroupIndex]._Levels.Count);
        GameObject l_Level = _Levels[l_GroupIndex]._Levels[l_LevelIndex];
        // Swaps the caller's segment into the pool slot, so the pool keeps the same size.
        _Levels[l_GroupIndex]._Levels[l_LevelIndex] = replacer;
        l_Level.gameObject.SetActive(true);
        return l_Level;
    }
}
