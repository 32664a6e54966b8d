using UnityEngine;

/// <summary>
/// Drives the wheeled vehicle it sits on: speed builds up to the actor's baseSpeed forward and
/// backward, and A or D steer it left or right.
/// </summary>
public class WheeledControl : MonoBehaviour
{
    public float acceleration = 4f;
    public float brakeForce = 8f;
    public float turnRate = 90f;
    public float currentSpeed;

    void Update()
    {
        gameObject.transform.Translate(new Vector3(0, Time.deltaTime * currentSpeed, 0));
    }

    public void RequestAccelerate()
    {
        currentSpeed = Mathf.Min(currentSpeed + acceleration * Time.deltaTime, gameObject.Control().actor.baseSpeed);
    }

    public void RequestReverse()
    {
        currentSpeed = Mathf.Max(currentSpeed - acceleration * Time.deltaTime, -gameObject.Control().actor.baseSpeed);
    }

    public void RequestBrake()
    {
        if (currentSpeed > 0)
        {
            currentSpeed = Mathf.Max(currentSpeed - brakeForce * Time.deltaTime, 0f);
        }
        else
        {
            currentSpeed = Mathf.Min(currentSpeed + brakeForce * Time.deltaTime, 0f);
        }
    }

    public void CalcSteering()
    {
        float steer = 0f;
        if (Input.GetKey(KeyCode.A))
        {
            steer += 1f;
        }
        if (Input.GetKey(KeyCode.D))
        {
            steer -= 1f;
        }
        gameObject.transform.rotation = gameObject.transform.rotation * Quaternion.Euler(new Vector3(0f, 0f, steer * turnRate * Time.deltaTime));
    }
}
