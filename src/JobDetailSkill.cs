/*
 * Fills one skill row's name and description labels from the given strings.
 */
using Nordatro;
using Model;
using UnityEngine;
using Menu;

public class JobDetailSkill : MonoBehaviour
{
  [SerializeField]
  UILabel skillName;

  [SerializeField]
  UILabel skillDescription;

  public void Setup(string skillName, string description)
  {
    this.skillName.text = skillName;
    skillDescription.text = description;
  }

}
