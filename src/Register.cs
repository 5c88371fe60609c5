/*
 * Seven delegate types that differ only in what a handler receives: nothing, an int, a bool, a
 * Button, a string, a GameObject or two bools.
 */
using UnityEngine;
using UnityEngine.UI;

// The button handlers PanelBase.RegisterBtn takes.
public delegate void RegisterNull();
public delegate void RegisterNum(int num);
public delegate void RegisterBool(bool b);
public delegate void RegisterButton(Button btn);
public delegate void RegisterName(string name);
public delegate void RegisterGameObj(GameObject go);
public delegate void RegisterTwoBool(bool b1, bool b2);
