/*
 * Holds a vehicle's parts and settings and has no behaviour of its own. PrimaryControls uses
 * primaryDoor as the boarding and exit point, and uses vehicleArchetype to choose wheeled
 * controls.
 */
using UnityEngine;

public class VehicleMono : MonoBehaviour
{
    public enum VehicleType
    {
        Wheeled,
        ClassicTank,
        Hovertank,
        Hoverbike,
        Aircraft,
        PowerArmor
    }

    public GameObject chassis;
    public GameObject primaryDoor; //Driver door
    public GameObject primaryHardpoint;
    public GameObject[] otherDoors;
    public GameObject[] seats;
    public GameObject[] cargoSpot;

    public bool entityNearby;
    public bool operated;
    public VehicleType vehicleArchetype;
    public short passengerSeats;
}
