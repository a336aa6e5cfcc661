/*
 * Cycles the player's weapons: Start equips one, and each WeaponSwitch press equips the next. A
 * stowed weapon sits under weponHolder. The equipped one is moved under equipPoint, zeroed in
 * local position and rotation, shown, and given to vShooterManager as the right-hand weapon.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class WeponHook : MonoBehaviour
{
    public GameObject[] weapons;
    public GameObject weponHolder, equipPoint;
    vThirdPersonController _TPC;
    int index;
    Image img;
    vShooterManager shooterManager;
    public Slider healthSlider;
    void Start()
    {
        shooterManager = GetComponent<vShooterManager>();
        _TPC = GetComponent<vThirdPersonController>();
        Equip();
    }
    public void Equip()
    {
        UnEquip();
        Debug.Log("Here Equip");
        // index starts at 0 and rises before use, so the first Equip picks weapons[1], or
        // weapons[0] when there is only one. Past the end it wraps to 0.
        index++;
        if (index > weapons.Length - 1)
        {
            index = 0;
        }
        shooterManager.SetRightWeapon(weapons[index]);
        weapons[index].transform.parent = equipPoint.transform;
        weapons[index].transform.localPosition = Vector3.zero;
        weapons[index].transform.localRotation = Quaternion.identity;
        weapons[index].gameObject.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        if (CrossPlatformInputManager.GetButtonDown("WeaponSwitch"))
        {
            Equip();
        }
    }
    public void UnEquip()
    {

        // Only equipPoint's first child is treated as the equipped weapon; it is hidden and moved
        // back under weponHolder.
        if (equipPoint.transform.childCount > 0)
        {
            equipPoint.transform.GetChild(0).gameObject.SetActive(false);
            equipPoint.transform.GetChild(0).transform.parent = weponHolder.transform;
        }
        shooterManager.Unequip();
    }


}
