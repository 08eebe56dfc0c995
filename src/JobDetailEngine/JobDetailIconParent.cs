/*
 * Holds twelve JobDetailTypeIcon references, one per weapon type, assigned in the inspector. They
 * are public fields, so each icon can be given its rank through SetTypeIcon.
 */
using Nordatro.UI;
using Menu;
using Model;
using UnityEngine;

namespace JobDetailEngine
{
  public class JobDetailIconParent : MonoBehaviour
  {
    [SerializeField]
    public JobDetailTypeIcon longSword;

    [SerializeField]
    public JobDetailTypeIcon largeSword;

    [SerializeField]
    public JobDetailTypeIcon sword;

    [SerializeField]
    public JobDetailTypeIcon staff;

    [SerializeField]
    public JobDetailTypeIcon bow;

    [SerializeField]
    public JobDetailTypeIcon longBow;

    [SerializeField]
    public JobDetailTypeIcon axe;

    [SerializeField]
    public JobDetailTypeIcon spear;

    [SerializeField]
    public JobDetailTypeIcon throwing;

    [SerializeField]
    public JobDetailTypeIcon wrestling;

    [SerializeField]
    public JobDetailTypeIcon grimoire;

    [SerializeField]
    public JobDetailTypeIcon scythe;

  }
}
