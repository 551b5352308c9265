/*
 * Gives each subclass a static Instance, found with FindObjectOfType on first use and then cached;
 * it is null when no such object exists.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();                
            }
            return instance;
        }
    }
}
