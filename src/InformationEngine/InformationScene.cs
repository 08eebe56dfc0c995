/*
 * Shows a topic page in a web view. SetEnable(true) requests the URL for OpenTopicId and opens a
 * new WebViewObject when the reply arrives. SetEnable(false) and OnClose tear the view down and
 * send Home. webViewRequest is bumped on each teardown, and each request captures its value, so a
 * reply that arrives after a later teardown or request is dropped.
 */
using UnityEngine;
using Menu;
using System;
using Global.UI;
using Nordatro;

namespace InformationEngine
{
	public class InformationScene : SingletonMonoBehaviour<InformationScene>,ISceneRootEnable 
	{
		GameObject webViewGameObject;
		WebViewObject webViewObject;
		int webViewRequest;
		[SerializeField] private GameObject headerObject;

		/// <summary>
		/// Read when CreateWebView makes its request, so it must hold the wanted topic before
		/// SetEnable(true).
		/// </summary>
		public static int OpenTopicId{get;set;}

		public bool IsReady { get { return true; } }
		public void LoadStart()
		{
		}

		public void SetEnable(bool value)
		{
			if (value)
			{
				CreateWebView();
			}
			else
			{
				// Disabling goes through OnClose, so it also hides the header and sends Home.
				OnClose();
			}
		}

		private void CreateWebView()
		{
			SceneFront.TryShowLoading(true,true);
			// Voice 2001/48 is played from the completion callback of 2001/37, so it follows it.
			AudioManager.PlayVoice(2001, 37, _ =>
				AudioManager.PlayVoice(2001, 48));
			headerObject.SetActive(true);
			DestroyWebView();
			// DestroyWebView has just incremented the counter. For example, 3 becomes 4, so
			// request = 4; a close before the reply makes it 5, and the reply then returns early.
			int request = webViewRequest;
			
			Action<Model.Url> act = (Model.Url result) =>{
				if( request != webViewRequest ) return;
				string url = result.url;
				MakenLog.Debug("WEB "+url);
				webViewGameObject       = new GameObject("WebViewObject");
				webViewObject           = webViewGameObject.AddComponent<WebViewObject>();
				
				InformationWebView.Open( webViewObject, url );

				Manager ui = Manager.DoesInstanceExist();
				if( ui )
				{
					ui.HeaderButton.ActiveLabel(HeaderLabel.Info);
					ui.HeaderText.ShowPubArea();
				}
			};
			
			ApiCall.GetTopicUrl(InformationScene.OpenTopicId,act);
		}		
		
		
		private void DestroyWebView()
		{
			// Destroy
			if( webViewObject != null) InformationWebView.Hide(webViewObject);
			if( webViewGameObject != null) Destroy(webViewGameObject);
			webViewObject   = null;
			webViewGameObject    = null;
			// Incremented even when nothing was open, so every call voids any pending URL reply.
			webViewRequest++;
		}
		
		public void OnClose()
		{
			headerObject.SetActive(false);
			DestroyWebView();
			SceneManager.Instance.SendEvent(SceneSendKey.Home);
		}
	}
}
