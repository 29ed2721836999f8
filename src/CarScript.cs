using UnityEngine;

public class CarScript : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        //a circle scores a point and goes back to its pool
        if(other.gameObject.tag == "Circle")
        {
            GameScript.score++;
            other.gameObject.SetActive(false);
        }
        //a cube ends the round
        else if(other.gameObject.tag == "Cube")
        {
            GameScript.isGameOver = true;
        }
    }
}
