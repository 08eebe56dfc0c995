/*
 * Empty MonoBehaviour that imports the Api namespace but declares no members.
 */
using UnityEngine;
using Api;

public class ApiSample : MonoBehaviour
{
}
