/*
 * Generic base for UI panels that keeps a static Instance of type T and a root object to show or
 * hide. Awake stores this object's T component as Instance, so subclasses overriding Awake must
 * call base.Awake. The RegisterBtn overloads wrap a handler in a click listener, fixing its
 * argument at registration or, for the name and button forms, passing the clicked button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBase<T> : MonoBehaviour 
{
    public GameObject UIGameObject;
    public static T Instance;
    public virtual void Awake()
    {
        // One static Instance per panel type; a second object of the same type overwrites it.
        Instance = GetComponent<T>();
    }
    public virtual void Show() { UIGameObject.SetActive(true);}
    public virtual void Hide() { UIGameObject.SetActive(false); }
    public void RegisterBtn(Button btn, RegisterGameObj register, GameObject go)
    {
        btn.onClick.AddListener(delegate {
            register(go);
        });
    }
    public void RegisterBtn(Button btn, RegisterNull register)
    {
        btn.onClick.AddListener(delegate {
            register();
        });
    }
    public void RegisterBtn(Button btn, RegisterName register)
    {
        btn.onClick.AddListener(delegate
        {
            register(btn.name);
        });
    }
    public void RegisterBtn(Button btn, RegisterNum register,int num)
    {
        btn.onClick.AddListener(delegate
        {
            register(num);
        });
    }
    public void RegisterBtn(Button btn, RegisterBool register, bool b)
    {
        btn.onClick.AddListener(delegate
        {
            register(b);
        });
    }
    public void RegisterBtn(Button btn, RegisterButton register)
    {
        btn.onClick.AddListener(delegate
        {
            register(btn);
        });
    }
    public void RegisterBtn(Button btn, RegisterTwoBool reg, bool b1, bool b2)
    {
        btn.onClick.AddListener(delegate
        {
            reg(b1, b2);
        });
    }
}
