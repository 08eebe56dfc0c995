/*
 * Root of the poll's UI panels. It exposes them and switches the UI camera together with the
 * canvas. A background image appears only through SetBackground and is hidden whenever the canvas
 * is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

using Global;

namespace Poll.UI
{
  using Model;

  public class UICanvas : MonoBehaviour
  {
    [SerializeField] private GameObject uiCamera;
    [SerializeField] private Ballot ballot;
    [SerializeField] private Candidate candidate;
    [SerializeField] private GirlList girlList;
    [SerializeField] private GirlRanking girlRanking;
    [SerializeField] private RawImage background;

    public Ballot Ballot => ballot;
    public Candidate Candidate => candidate;
    public GirlList GirlList => girlList;
    public GirlRanking Ranking => girlRanking;

    public void SetActive(bool value)
    {
      uiCamera.SetActive(value);
      gameObject.SetActive(value);
      // Hiding clears the background, and showing again does not restore it; SetBackground has to
      // be called again.
      if (!value)
        background.gameObject.SetActive(false);
    }

    public void SetBackground(UnityEngine.Material mat)
    {
      background.gameObject.SetActive(true);
      // The texture comes from the material's luminance texture, and the material itself is also
      // applied.
      background.texture = mat.GetLuminanceTex();
      background.material = mat;
      background.SetNativeSize();
    }
  }
}
