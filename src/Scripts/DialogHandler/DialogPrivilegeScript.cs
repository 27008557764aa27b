/*
 * While enabled, the dialog listens to ControllerLobby.VipPrivilegeEvent. Each event clears the
 * earlier rows, then clones the PlanItem template once per plan and fills each clone through
 * PrivilegePlanItem.SetData.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The VIP privilege dialog: while open it lists the plans of the vipprevilege answer.</summary>
public class DialogPrivilegeScript : MonoBehaviour
{
    [SerializeField] Transform PlanContent;
    [SerializeField] PrivilegePlanItem PlanItem;

    void OnEnable()
    {
        ControllerLobby.instance.VipPrivilegeEvent += Instance_VipPrivilegeEvent;
    }
    void OnDisable()
    {
        ControllerLobby.instance.VipPrivilegeEvent -= Instance_VipPrivilegeEvent;
    }

    void Instance_VipPrivilegeEvent(List<ModelGeneric.VIPPrivilege> plans)
    {
        // The template is skipped so it survives the clearing. Destroy takes effect at the end of
        // the frame, so removing children does not disturb this loop.
        foreach (Transform row in PlanContent)
            if (row != PlanItem.transform) Destroy(row.gameObject);
        foreach (var plan in plans)
        {
            PrivilegePlanItem row = Instantiate(PlanItem, PlanContent, false);
            row.gameObject.SetActive(true);
            row.SetData(plan);
        }
    }
}
