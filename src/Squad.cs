/*
 * Serializable squad type with no members, so it carries no data.
 */
using UnityEngine;

[System.Serializable]
public class Squad
{

}
