/*
 * Declares a MonoBehaviour that defines no fields, methods or Unity callbacks.
 */
using UnityEngine;

public class ProvinceSelectChange : MonoBehaviour {


}
