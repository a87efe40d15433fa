/*
 * Inspector data for an upgrade: its name, description, three sprites and token type, with no
 * behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeDescriptor : MonoBehaviour
{
    public string UpgradeName;
    public string UpgradeDescription;
    public Sprite photo1;
    public Sprite photo2;
    public Sprite photo3;
    public TokenTypes token;
}
