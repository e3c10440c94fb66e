/*
 * Moves an object forward at a random speed of 2 to 5 units per second, wrapping it from x 2000
 * back to x -2000 with a fresh speed.
 */
using UnityEngine;

public class MenuSkyEngine : MonoBehaviour
{
    public float Speed;

    void Start()
    {
        Speed = Random.Range(2f, 5f);
    }
    

    void Update()
    {

        transform.Translate(Vector3.forward * Time.deltaTime * Speed);
        if(transform.localPosition.x  >= 2000)
        {
            transform.localPosition = new Vector3(-2000, transform.localPosition.y, transform.localPosition.z);
            Speed = Random.Range(2f, 5f);
        }
    }
}
