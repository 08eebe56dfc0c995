/*
 * Defines an area task whose info string is "Area" followed by its Type name, such as "AreaMove";
 * executing defers to the base task, and each update does nothing.
 */
using UnityEngine;

namespace AreaBattle.Task {
    /// <summary>
    /// エリア移動タスク
    /// </summary>
    public class ActionArea : AreaBattleActionTask {
        /// <summary>タスクの種類</summary>
        public enum Type {
            Load,
            View,
            Move,
        }

        /// <summary>タスクの種類</summary>
        public Type type;

        protected override string info {
            get {
                return "Area" + type;
            }
        }

        protected override void OnExecute() {
            base.OnExecute();
        }

        protected override void OnUpdate() {
        }
    }
}
