/*
 * Runs the close sequence as a coroutine that the task's update steps. Unless the story was
 * skipped, it reports the read to the server, loads sprites for any received contents and shows
 * them in one queued popup, waiting until that popup is closed. It then saves progress, fires the
 * close callback, turns off both footer buttons and fades out the story and the background
 * together before ending the action.
 */
using System.Collections;
using System.Collections.Generic;
using Nordatro;
using Model;

namespace Story.Task
{
    public class ActionClose : CustomAcrionTask
    {
        IEnumerator enumerator;

        protected override string info { get { return "Close"; } }

        protected override void OnExecute()
        {
            enumerator = CloseAction();
            // The first step runs at once on execute; OnUpdate advances the rest and ends the
            // action in the frame the coroutine finishes.
            enumerator.MoveNext();
        }

        protected override void OnUpdate()
        {
            if (enumerator != null)
            {
                if (!enumerator.MoveNext())
                {
                    enumerator = null;
                }
            }
            if (enumerator == null)
            {
                EndAction();
            }
        }

        IEnumerator CloseAction()
        {
            StoryManager.UI.ReceiverEnable(true);
            if (!StoryManager.Data.IsSkip)
            {
                ReadScenarioResult result = null;
                int id = StoryManager.Data.StoryId;
                ApiCall.ReadScenario(id, (res) => result = res);
                while (result == null)
                {
                    yield return null;
                }
                SceneFront sceneFront = SceneFront.Instance;
                if (sceneFront != null && !result.received_contents.IsNullOrEmpty())
                {
                    List<AssetLoad.ContentSprite> contents = new List<AssetLoad.ContentSprite>();
                    // Sprites load one content at a time in the order received, so contents[i]
                    // lines up with received_contents[i] in the loop below.
                    foreach (Model.Content received in result.received_contents)
                    {
                        var content = new AssetLoad.ContentSprite(received.content_type, received.texture_id) { WeaponParts = global::Asset.WeaponLoader.Type.StandLL, PartnerParts = global::Asset.JobLoader.Type.Stand };
                        contents.Add(content);
                        while (content.MoveNext())
                        {
                            yield return null;
                        }
                    }
                    bool close = false;
                    for (int i = 0; i < result.received_contents.Length; ++i)
                    {
                        string msg = "「{0}」を\n手に入れました";
                        string contentName = result.received_contents[i].content_name;
                        // Quantity is appended only for items that are neither job nor weapon; a
                        // name with quantity 3 becomes the name followed by ×3.
                        if (!contents[i].IsJob && !contents[i].IsWeapon)
                        {
                            contentName += "×" + result.received_contents[i].quantity;
                        }
                        msg = string.Format(msg, contentName);
                        // Only the first call passes the close callback and header image; later
                        // contents are queued with just the message and text.
                        if (i == 0)
                        {
                            sceneFront.ContentGet.Show(contents[i].Sprite, result.header_image_name, result.message, msg, () => close = true);
                        }
                        else
                        {
                            sceneFront.ContentGet.Enqueue(contents[i].Sprite, result.message, msg);
                        }
                    }
                    while (!close)
                    {
                        yield return null;
                    }
                }
            }
            // Progress is saved and the close callback runs before the fade-out, whether or not
            // the story was skipped.
            StoryManager.Data.Save();
            StoryManager.Instance.CallOnClose();

            StoryManager.UI.Footer.Set(false, false);
            bool hideStory = true;
            StoryManager.UI.Story.Hide(0.3f, () => hideStory = false);
            bool hideoBg = true;
            StoryManager.UI.Background.Hide(0.5f, () => hideoBg = false);

            while (hideStory || hideoBg)
            {
                yield return null;
            }
        }
    }
}
