/*
 * Typed accessors over the NodeCanvas FSM owner's blackboard, plus the event sender and the string
 * constants that name FSM states and blackboard keys. Each property reads or writes the blackboard
 * entry named in DataKey, so its value is shared with any FSM task that uses the same key. The
 * SceneMode names must match the state names in the FSM graph for the Is checks in State.cs to
 * work.
 */
namespace PlayerStatus
{
    public partial class State
    {
        public int TitleId
        {
            get
            {
                return owner.blackboard.GetValue<int>(DataKey.TitleId);
            }
            set
            {
                owner.blackboard.SetValue(DataKey.TitleId, value);
            }
        }

        public string InputUserName
        {
            get
            {
                return owner.blackboard.GetValue<string>(DataKey.InputUserName);
            }
            set
            {
                owner.blackboard.SetValue(DataKey.InputUserName, value);
            }
        }

        public string InputUserComment
        {
            get
            {
                return owner.blackboard.GetValue<string>(DataKey.InputUserComment);
            }
            set
            {
                owner.blackboard.SetValue(DataKey.InputUserComment, value);
            }
        }

        public float CameraDepth
        {
            get
            {
                return owner.blackboard.GetValue<float>(DataKey.CameraDepth);
            }
            set
            {
                owner.blackboard.SetValue(DataKey.CameraDepth, value);
            }
        }

        /// <summary>
        /// FSMにEventを通知する
        /// </summary>
        /// <param name="key">Key.</param>
        public void SendEvent(Task.EventKey key)
        {
            // The event is sent with an empty name and carries the key as its value.
            owner.SendEvent<Task.EventKey>(string.Empty, key);
        }

        /// <summary>
        /// Values compared with the owner's current state name; note that Record maps to the state
        /// named "RecordView".
        /// </summary>
        public class SceneMode
        {
            public const string Init = "Init";
            public const string Standby = "Standby";
            public const string Status = "Status";
            public const string Close = "Close";
            public const string TitleSelect = "TitleSelect";
            public const string Record = "RecordView";
            public const string Register = "Register";
            public const string Password = "Password";
            public const string UserName = "UserName";
            public const string Comment = "Comment";
        }

        /// <summary>
        /// Blackboard variable names; renaming one here without renaming the blackboard variable
        /// leaves the matching property reading a different entry.
        /// </summary>
        public class DataKey
        {
            public const string TitleId = "title_id";
            public const string InputUserName = "input_user_name";
            public const string InputUserComment = "input_user_comment";
            public const string CameraDepth = "camera_depth";
        }
    }
}
