// Stand-in for the Puppet2D bone plug-in's sorting-layer component, written for this project: a
// marker on each sprite part of a rig.
using UnityEngine;

public class Puppet2D_SortingLayer : MonoBehaviour
{
}
