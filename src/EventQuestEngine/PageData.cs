/*
 * Holds the area, dungeon and quest ids, a BGM flag and searched area ids; Reset sets them to
 * zero, false and null.
 */
using System.Collections.Generic;

namespace EventQuestEngine {

public class PageData {
		// Servers의 값 저장
		public int					 areaId;
		public int					 dungeonId;
		public int					 questId;
        public bool                  keepBgm;


		// UserAccess의 값 저장
		public List<int>			 searchAreaIds;

		public void Reset(){
			areaId		 = 0;
			dungeonId	 = 0;
			questId		 = 0;
            keepBgm      = false;
			searchAreaIds = null;
		}
	}
}
