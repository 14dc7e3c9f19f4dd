/*
 * Spawns random obstacles and pickups ahead of its own transform and destroys those left behind,
 * checking once per frame. The tracked list is the only record of spawned objects. Its highest y
 * decides when to add the next object, and removal takes objects out of the list before destroying
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeneratorScript : MonoBehaviour
{
    private float screenHeightInPoints;
    public GameObject[] availableObjects;
    public List<GameObject> objects;
    public Transform m_SpawnPos_Kite;
    public Transform m_SpawnPos_Bird;
    public Transform m_SpawnPos_Rocket;
    public Transform m_SpawnPos_Spike;
    public float objectsMinDistance = 5.0f;
    public float objectsMaxDistance = 10.0f;
    public float objectsMinX = -1.4f;
    public float objectsMaxX = 1.4f;
    public float objectsMinRotation = -45.0f;
    public float objectsMaxRotation = 45.0f;
    public float m_SpawnOffset = 30f;
    void Start()
    {
        float height = 2f * Camera.main.orthographicSize;
        // The value is 2 × orthographic size × aspect. With size 5 and aspect 0.5625 it is 5.625,
        // used below as the look-ahead and cleanup margin.
        screenHeightInPoints = height * Camera.main.aspect;
    }
    void Update()
    {
        GenerateObjectsIfRequired();
    }
    void AddObject(float lastObjectY)
    {
        int randomIndex = Random.Range(0, availableObjects.Length);
        GameObject obj = Instantiate<GameObject>(availableObjects[randomIndex]);
        float objectPositionY = lastObjectY + Random.Range(objectsMinDistance, objectsMaxDistance);
        float rotation = Random.Range(objectsMinRotation, objectsMaxRotation);
        float randomPositionX = Random.Range(objectsMinX, objectsMaxX);
        // Each prefab needs a GameElements component. Enemies go to fixed spawn points and ignore
        // the random y, and rockets and kites also get a z tilt. Other items sit at a random x, 5
        // to 10 units above the highest object, at z 5.
        switch (obj.GetComponent<GameElements>().m_LevelElements)
        {
            case LevelElements.ENEMY_BIRD:
                obj.transform.position = m_SpawnPos_Bird.position;
                break;
            case LevelElements.ENEMY_SPIKE:
                obj.transform.position = m_SpawnPos_Spike.position;
                break;
            case LevelElements.ENEMY_ROCKET:
                obj.transform.position = m_SpawnPos_Rocket.position;
                obj.transform.rotation = Quaternion.Euler(Vector3.forward * rotation);
                break;
            case LevelElements.ENEMY_KITE:
                obj.transform.position = m_SpawnPos_Kite.position;
                obj.transform.rotation = Quaternion.Euler(Vector3.forward * rotation);
                break;
            default:
                obj.transform.position = new Vector3(randomPositionX, objectPositionY, 5);
                break;
        }
        objects.Add(obj);
    }
    void GenerateObjectsIfRequired()
    {
        float currentY = transform.position.y;
        float removeObjectsY = currentY - screenHeightInPoints;
        float addObjectY = currentY + screenHeightInPoints;
        float farhestObjectY = 0;
        List<GameObject> objectToRemove = new List<GameObject>();
        foreach (GameObject obj in objects)
        {
            float objY = obj.transform.position.y;
            farhestObjectY = Mathf.Max(farhestObjectY, objY);
            if (objY < removeObjectsY)
            {
                objectToRemove.Add(obj);
            }
        }
        // Removal runs after the scan because a List cannot change while foreach walks it.
        foreach (GameObject obj in objectToRemove)
        {
            objects.Remove(obj);
            Destroy(obj);
        }
        // The highest y starts at 0, so an empty list gives 0 + 30 against 5.625 at generator y 0.
        // Nothing spawns until y passes 24.375, and at most one object is added per frame.
        if (farhestObjectY + m_SpawnOffset < addObjectY)
        {
            AddObject(farhestObjectY);
        }
    }
}
