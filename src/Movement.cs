/*
 * Each mouse press gives the player an upward impulse and restarts its animation. When another
 * script sets dashPos, the player glides there with physics off; Vector3.zero means no dash.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public float jumpForce=6;
    private Rigidbody2D rB2d;

    public Vector3 dashPos = Vector3.zero;

    private Animation anim;

    private void Awake()
    {
        anim = GetComponent<Animation>(); 
        rB2d = GetComponent<Rigidbody2D>(); 
    }
    private void Update()
    {

            if (Input.GetMouseButtonDown(0))
            {
                // Switching to Static and back clears the current velocity, so each jump starts
                // from rest.
                rB2d.bodyType = RigidbodyType2D.Static;
                rB2d.bodyType = RigidbodyType2D.Dynamic;
                rB2d.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);

            anim.Stop();
            anim.Play();


            }

            if (dashPos != Vector3.zero)
            {
                Dashing();
            }


    }

    private void Dashing()
    {
        // Each frame covers 20% of the remaining distance, so a 1.2-unit dash falls below 0.1
        // after 12 frames.
        transform.position = Vector3.Lerp(transform.position, dashPos, 0.2f);

        rB2d.bodyType = RigidbodyType2D.Static;
        rB2d.simulated = false;


        if(Vector3.Magnitude(transform.position-dashPos)<0.1f)
        {
            dashPos = Vector3.zero;
            rB2d.bodyType = RigidbodyType2D.Dynamic;
            rB2d.simulated = true;
            
        }

    }
}
