using UnityEngine;

public class Bogenrakete : MonoBehaviour
{

    Rigidbody2D rb2d;
    // Use this for initialization
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    public Vector3 fv;
    // Update is called once per frame
    void Update()
    {
        Vector2 diff = rb2d.velocity;
        float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        this.transform.rotation = Quaternion.AngleAxis(rot_z, Vector3.forward);
    }
}
