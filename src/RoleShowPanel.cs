/*
 * Shows one tank or plane model for a role panel by enabling a single child from one of two
 * arrays. Enabling the component hides every model first and turns the render light on only when
 * the carport panel is inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleShowPanel : MonoBehaviour
{
    public Transform[] tanksTF;
    public Transform[] planesTF;

    [CNName("渲染灯光", false)]
    public GameObject renderLight;

    private void OnEnable()
    {
        HideTransform();
        renderLight.SetActive(!PanelCarport.self.gameObject.activeSelf);
    }
    /// <summary>
    /// roleI indexes planesTF for planes and tanksTF for any other role type; empty slots are
    /// skipped, and an index outside the array throws.
    /// </summary>
    public void ShowRolePanel(RoleType roleType, int roleI)
    {
        if (roleType == RoleType.T_Plane)//飞机角色
        {
            if (planesTF[roleI])
            {
                planesTF[roleI].gameObject.SetActive(true);
            }
        }
        else if (tanksTF[roleI])
        {
            tanksTF[roleI].gameObject.SetActive(true);
        }
    }
    void HideTransform()
    {
        for (int i = 0; i < tanksTF.Length; i++)
        {
            if (tanksTF[i])
            {
                tanksTF[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < planesTF.Length; i++)
        {
            if (planesTF[i])
            {
                planesTF[i].gameObject.SetActive(false);
            }
        }
    }
}
