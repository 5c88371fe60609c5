/*
 * Holds body and spoiler material references; it defines no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System;
using Random = UnityEngine.Random;
public class PlayShare : MonoBehaviour
{
    public Material bodyMaterial, spoilerMaterial;

}
