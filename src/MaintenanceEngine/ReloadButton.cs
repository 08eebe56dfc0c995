/*
 * Reload button that asks for the service status and loads the Title scene on status code 200,
 * otherwise showing the returned maintenance message.
 */
namespace MaintenanceEngine
{
	using Nordatro;
	using Model;
	using System;
	using UnityEngine;

	public class ReloadButton : MonoBehaviour
	{
		private void OnClick()
		{
			ApiCall.GetServiceStatus(new Action<ServiceStatus>(this.OnResponseReceive));
		}

		private void OnResponseReceive(ServiceStatus serviceStatus)
		{
			if (serviceStatus.status_code == 200)
			{
				Application.LoadLevel("Title");
			}
			else
			{
				SingletonMonoBehaviour<MaintenanceScene>.Instance.UpdateMessage(serviceStatus.maintenance_message);
			}
		}
	}
}
