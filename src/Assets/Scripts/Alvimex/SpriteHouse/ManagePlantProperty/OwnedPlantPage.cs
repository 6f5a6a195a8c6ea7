/*
 * Component holding a list of cell transforms, with no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class OwnedPlantPage : MonoBehaviour {

    public List<Transform> celltransforms;
}
