using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Four independent pools. Each is prefilled with inactive instances, reuses any inactive one and
/// can grow when allowed.
/// </summary>
public class NewObjectPoolingScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach it; if several instances exist, the last Awake wins.
    /// </summary>
    public static NewObjectPoolingScript current;

    public GameObject blueCirclePooledObject;
    public int blueCirclePooledAmount;
    public bool willBlueCircleGrow;
    List<GameObject> blueCirclePooledObjects;

    public GameObject redCirclePooledObject;
    public int redCirclePooledAmount;
    public bool willRedCircleGrow;
    List<GameObject> redCirclePooledObjects;

    public GameObject blueCubePooledObject;
    public int blueCubePooledAmount;
    public bool willBlueCubeGrow;
    List<GameObject> blueCubePooledObjects;

    public GameObject redCubePooledObject;
    public int redCubePooledAmount;
    public bool willRedCubeGrow;
    List<GameObject> redCubePooledObjects;

    void Awake()
    {
        current = this;
    }

    /// <summary>
    /// Lists are built in Start, so the getters depend on this having run first.
    /// </summary>
    void Start()
    {
        blueCirclePooledObjects = new List<GameObject>();
        // An amount of 0 or less leaves the pool empty; the first request then grows it or gets
        // null.
        for(int i = 0; i <blueCirclePooledAmount;i++)
        {
            //create game object from blueCirclePooledObject
            GameObject obj = (GameObject)Instantiate(blueCirclePooledObject);
            
            //make the game object deactive for first time
            obj.SetActive(false);
            
            // add game object to the list
            blueCirclePooledObjects.Add(obj);
        }

        redCirclePooledObjects = new List<GameObject>();
        for(int i = 0; i <redCirclePooledAmount;i++)
        {
            //create game object from redCirclePooledObject
            GameObject obj = (GameObject)Instantiate(redCirclePooledObject);    
            
            //make the game object deactive for first time
            obj.SetActive(false);
            
            // add game object to the list
            redCirclePooledObjects.Add(obj);
        }

        blueCubePooledObjects = new List<GameObject>();
        for(int i = 0; i <blueCubePooledAmount;i++)
        {
            //create game object from blueCubePooledObject
            GameObject obj = (GameObject)Instantiate(blueCubePooledObject);
            
            //make the game object deactive for first time
            obj.SetActive(false);
            
            // add game object to the list
            blueCubePooledObjects.Add(obj);
        }

        redCubePooledObjects = new List<GameObject>();
        for(int i = 0; i <redCubePooledAmount;i++)
        {
            //create game object from redCubePooledObject
            GameObject obj = (GameObject)Instantiate(redCubePooledObject);   
            
            //make the game object deactive for first time
            obj.SetActive(false);
            
            // add game object to the list
            redCubePooledObjects.Add(obj);
        }
    }

    public GameObject GetBlueCirclePooledObject()
    {
        // An instance counts as free while inactive, so callers return it to the pool by
        // deactivating it. The scan runs from index 0, so earlier instances are reused first.
        for(int i = 0; i < blueCirclePooledObjects.Count; i++)
        {
            if(!blueCirclePooledObjects[i].activeInHierarchy)
            {
                return blueCirclePooledObjects[i];
            }
        }

        //if willBlueCircleGrow is true, create game object
        if(willBlueCircleGrow)
        {
            //create game object
            GameObject obj = (GameObject)Instantiate(blueCirclePooledObject);

            //add game object in the list
            blueCirclePooledObjects.Add(obj);

            // Returned without being deactivated; callers call SetActive(true) themselves.
            return obj;
        }

        // Null when every instance is in use and growth is off, so callers must handle null.
        return null;
    }

    /// <summary>
    /// Same rules as the blue circle pool; the cube pools below repeat them too.
    /// </summary>
    public GameObject GetRedCirclePooledObject()
    {
        for(int i = 0; i < redCirclePooledObjects.Count; i++)
        {
            if(!redCirclePooledObjects[i].activeInHierarchy)
            {
                return redCirclePooledObjects[i];
            }
        }

        //if willRedCircleGrow is true, create game object
        if(willRedCircleGrow)
        {
            //create game object
            GameObject obj = (GameObject)Instantiate(redCirclePooledObject);

            //add game object in the list
            redCirclePooledObjects.Add(obj);

            return obj;
        }

        return null;
    }

    public GameObject GetBlueCubePooledObject()
    {
        for(int i = 0; i < blueCubePooledObjects.Count; i++)
        {
            if(!blueCubePooledObjects[i].activeInHierarchy)
            {
                return blueCubePooledObjects[i];
            }
        }

        //if willBlueCubeGrow is true, create game object
        if(willBlueCubeGrow)
        {
            //create game object
            GameObject obj = (GameObject)Instantiate(blueCubePooledObject);

            //add game object in the list
            blueCubePooledObjects.Add(obj);

            return obj;
        }

        return null;
    }

    public GameObject GetRedCubePooledObject()
    {
        for(int i = 0; i < redCubePooledObjects.Count; i++)
        {
            if(!redCubePooledObjects[i].activeInHierarchy)
            {
                return redCubePooledObjects[i];
            }
        }

        //if willRedCubeGrow is true, create game object
        if(willRedCubeGrow)
        {
            //create game object
            GameObject obj = (GameObject)Instantiate(redCubePooledObject);

            //add game object in the list
            redCubePooledObjects.Add(obj);

            return obj;
        }

        return null;
    }
}
