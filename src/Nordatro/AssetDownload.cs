/*
 * Shows a download prompt with a file count and a size. It uses free storage and the count to
 * decide whether the OK button is enabled. After the Hide animation completes, it hides itself and
 * reports the yes/no choice through the callback given to Show.
 */
using UnityEngine;
using UnityEngine.UI;
using Global.UI;

namespace Nordatro
{
	public class AssetDownload : MonoBehaviour
	{
		[SerializeField] private Animator animator;
		[SerializeField] private TouchReceiver receiver;
		[SerializeField] private Text fileCount;
		[SerializeField] private Text fileSize;
		[SerializeField] private Text confirm;
		[SerializeField] private ButtonEvent okButton;
		[SerializeField] private Material grayscale;

		private bool yes;
		private System.Action<bool> onSelect;
		private System.Action onSubmit;
		private AnimatorStateInfo info;

		private void Update()
		{
			info = animator.GetCurrentAnimatorStateInfo(0);
			if( info.IsName( "Hide" ) && 1f <= info.normalizedTime )
			{
				receiver.SetActive( false );
				SetActive( false );

				if (onSelect != null)
				{
					var tmp = onSelect;
					onSelect = null;
					tmp( yes );
				}

				if (onSubmit != null)
				{
					var tmp = onSubmit;
					onSubmit = null;
					tmp();
				}
			}
		}

		public void SetActive( bool value )
		{
			gameObject.SetActive( value );
		}

		public void Show( int count, int size, System.Action<bool> onSelect )
		{
			Setup(count, size);
			onSubmit = null;
			this.onSelect = onSelect;
		}

		private void Setup(int count, int size)
		{
			receiver.SetActive( true );
			SetActive( true );

			fileCount.text = count.ToString();
			fileSize.text = size.ToString();

			var availableMb = Storage.AvailableMb;

			// Download is blocked when known free space is under size plus a 10 MB margin: size
			// 200 with 205 available fails, since 205 < 210. An available value of 0 or less skips
			// this check. A count of 0 then disables OK through the last branch.
			if (0 < availableMb && availableMb < (size + 10)) // 10MiB 足りない分
			{
				confirm.text = "ディスクの空き容量が足りません。";
				okButton.SetTaboo( true );
				okButton.SetMaterial( grayscale );
			}
			else if (0 < count)
			{
				confirm.text = "ダウンロードをおこないますか？";
				okButton.SetTaboo( false );
				okButton.SetMaterial( null );
			}
			else
			{
				confirm.text = "全データダウンロード済みです。";
				okButton.SetTaboo( true );
				okButton.SetMaterial( grayscale );
			}
		}

		public void NoBtn()
		{
			yes = false;
			animator.SetBool("IsClose", true);
		}

		public void YesBtn()
		{
			yes = true;
			animator.SetBool("IsClose", true);
		}
	}
}
