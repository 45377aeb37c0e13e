/*
 * Reveals and hides one block of the map in layers. Start collects every child implementing
 * IUnitMapShow and hides it. When show changes, Update rescans the children and runs AnimationShow
 * or AnimationHide over the ShowFxLayer layers one at a time, scaling units and toggling
 * UnitActive. After a full show, the block's characters start moving. show can be set from
 * outside, or here once every TransformButSheep in ShowTransformButDown is pressed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///初始设计第一关，是为了演示游戏流程，现在是要制作游戏，
///所以关卡列表不要着重追求探索，追求高效完成，
///所以计了这个 MapBlock，把这且划分为一个个的区块，
///这样地图的建造会比较简单高效
///
///分组的时间为功能做准备打基础
///功能什么时候开放，就在这里设置
/// </summary>
public class MapBlock : MonoBehaviour  {

	void Awake(){
		useGUILayout = false;
	}
	
	void Start () {
		MonoBehaviour[] all = GetComponentsInChildren<MonoBehaviour>();
		//侦测脚本接口
		foreach(MonoBehaviour mb in all){
			IUnitMapShow iUnitMapShow = mb as IUnitMapShow;
			if(iUnitMapShow != null){
				listShow.Add(iUnitMapShow);
				iUnitMapShow.Show = false;
			}
		}
		
		ShowLight = false;//关闭小块区域的灯光
	}//Start
	
	void Scan(){
        listShow.Clear();//列表初始化
		MonoBehaviour[] all = GetComponentsInChildren<MonoBehaviour>();
		//侦测脚本接口
		foreach(MonoBehaviour mb in all){
			IUnitMapShow iUnitMapShow = mb as IUnitMapShow;
			if(iUnitMapShow != null){
				listShow.Add(iUnitMapShow);
			}
		}
	}//Scan
	
	const ShowFxLayer MAX_STEP = ShowFxLayer.End;
	const ShowFxLayer MIN_LAYER = ShowFxLayer.Start;
	
	bool showTic;
	bool animShow;
	bool zoomCameraFlag;
	const float SPEED = 5.0f;
		
	List<IUnitMapShow> listShow = new List<IUnitMapShow>();
	public bool show;//显示小分区开关
	public float zoomCameraAfterShow = 0;
	
	
	bool endScanTransformButtom;
	public TransformButSheep[] ShowTransformButDown;
	
	bool fristStart;
	
	void Update () {
		// First frame: every unit starts at zero scale, and a block already marked show appears at
		// once without animation.
		if(!fristStart){
			fristStart = true;
			
			foreach(IUnitMapShow u in listShow){
				u.Go.transform.localScale = new Vector3(0,0,0);
			}
			
			if(show){
				ShowNoneAnimation();//显示动画 无
			}
		}
		
		// A change of show is picked up only while no animation runs, so a toggle made
		// mid-animation waits until it ends.
		if(!animShow){
			if(showTic != show){
				Sound.Play(ControllerAudio.thisLink.clipShowLevelBlock);//显示声音
				showTic = show;
				
				ShowLight = show;
				
				Scan();
				
				animShow = true;
				// The camera zoom happens on the first show only.
				if(zoomCameraAfterShow != 0){
					if(!zoomCameraFlag){
						ControllerCamera.Zoom = zoomCameraAfterShow;
						zoomCameraFlag = true;
					}
				}
			}
		}
		
		ScanTransformButtom();
		
		if(animShow){
			ShowCikl();
		}
	}//Update
	
	
	/// <summary>
	/// Once every listed switch is pressed, the block shows. After it shows, by any route, the
	/// switches get showBlock and scanning stops. An empty array never triggers a show.
	/// </summary>
	void ScanTransformButtom(){
		if(!endScanTransformButtom){
			if(!show && ShowTransformButDown.Length > 0){
				int countDown = 0;
				foreach(TransformButSheep tbs in ShowTransformButDown){if(tbs.getDown){countDown++;}}
				
				if(ShowTransformButDown.Length == countDown){
					show = true;
					
					foreach(TransformButSheep tbs in ShowTransformButDown){
						tbs.showBlock = true;
					}
				}
			}
			
			if(show && ShowTransformButDown.Length > 0){
				foreach(TransformButSheep tbs in ShowTransformButDown){
					tbs.showBlock = true;
				}
				endScanTransformButtom = true;
			}
		}
	}//ScanTransformButtom

	void ShowCikl(){
		if(showTic){ AnimationShow(); }//动画显示
		
		if(!showTic){ AnimationHide(); }//动画隐藏
	}//ShowCikl

	ShowFxLayer layer;
	float scaleFx;
	/// <summary>
	/// 动画显示
	/// </summary>
	void AnimationShow(){
		// scaleFx grows by SPEED per second, so a unit with start scale 1 reaches full size 0.2
		// seconds after its layer begins.
		scaleFx = scaleFx + SPEED * Time.deltaTime;

		//层范围外判断
		bool emptyLayer = true;
		//list扫描
		for(int i = 0; i < listShow.Count; i++){
			bool removeFromShowList = false;//从显示列表移除
			
			IUnitMapShow show = listShow[i];
			
			// Only units on the current layer are handled. Scale units snap straight to full size,
			// while ScaleOnlyX and ScaleOnlyZ units grow one axis with scaleFx.
			if(show.GetFxLayer == layer){
				//不是空的
				emptyLayer = false;
				
				//值限制判断
				bool Less = false;//值太小 检查值的限制

				//XZ轴判断
				if(show.GetFxTip == ShowFxTip.ScaleOnlyZ && show.Go.transform.localScale.z < show.StartLocalScale.z
				   || show.GetFxTip == ShowFxTip.ScaleOnlyX && show.Go.transform.localScale.x < show.StartLocalScale.x){
					Less = true;	
				}
				//如果播放正常的比例
				if(show.GetFxTip != ShowFxTip.ScaleOnlyZ && show.GetFxTip != ShowFxTip.ScaleOnlyX){
					if(show.Go.transform.localScale.z < show.StartLocalScale.z){
						Less = true;//小于显示大小的缩放开启
					}
				}
				
				if(Less){
					float value = scaleFx;
					
					if(show.GetFxTip == ShowFxTip.Scale){
						value = show.StartLocalScale.z;
						show.Go.transform.localScale = new Vector3(value,value,value);
					}
				
					//防止值大于显示大小的情况
					if(value >= show.StartLocalScale.z){
						// At full size the unit is activated, and it is dropped from the list
						// unless NoRemoveShowList keeps it.
						value = show.StartLocalScale.z;
						
						show.UnitActive = true;
						if(!show.NoRemoveShowList){
							removeFromShowList = true;
						}
					}
				
					if(!show.Show){
						show.Show = true;
					}
					
					if(show.GetFxTip == ShowFxTip.Scale){
						show.Go.transform.localScale = new Vector3(value,value,value);
					}
					
					if(show.GetFxTip == ShowFxTip.ScaleOnlyZ){
						show.Go.transform.localScale = new Vector3(show.StartLocalScale.x,
						                                           show.StartLocalScale.y,
						                                           value);
					}
					if(show.GetFxTip == ShowFxTip.ScaleOnlyX){
						show.Go.transform.localScale = new Vector3(value,
						                                           show.StartLocalScale.y,
						                                           show.StartLocalScale.z);
					}
				
				}//if Less
			}//if layer
			
			if(removeFromShowList){
				listShow.RemoveAt(i);//把处理完毕的元素，从列表中移除
			}
		}//for
		
		//因为是从0开始扫描的,所以回到初始化
		if(emptyLayer){
			// A layer with no units is skipped at once by jumping scaleFx to the threshold.
			scaleFx = (int)MAX_STEP;
		}//if emptyLayer
		
		// Each layer runs until scaleFx reaches (int)End, i.e. (int)End / SPEED seconds; reaching
		// layer End finishes the show and starts the characters.
		if(scaleFx >= (int)MAX_STEP){
			scaleFx = 0;
			layer = layer + 1;//修改循环层
			
			if(layer == ShowFxLayer.End){//最大层
				animShow = false;
				// Hiding starts counting down from this value.
				scaleFx = (int)MAX_STEP * 6;
				ActivateMove();
			}
		}
	}//AnimationShow
	
	/// <summary>
	/// 动画隐藏
	/// </summary>
	void AnimationHide(){
		// Walks the layers downward. Units still visible shrink once scaleFx drops below their
		// start scale, Scale units vanish at once, and every touched unit is deactivated; nothing
		// is removed from the list.
		scaleFx = scaleFx - SPEED * Time.deltaTime;
		
		//层范围外判断
		bool notFindLayer = true;//层没有找到
		for(int i = 0; i < listShow.Count; i++){
			IUnitMapShow show = listShow[i];
			
			if(show.GetFxLayer == layer){
				notFindLayer = false;
			
				//值限制情况判断
				bool changeSke = false;//变换的状态
				//XZ轴判断
				if(show.GetFxTip == ShowFxTip.ScaleOnlyZ){
					if(show.Go.transform.localScale.z > 0){
						if(scaleFx < show.StartLocalScale.z){
							//调整数据
							changeSke = true;
						}
					}
				}
				if(show.GetFxTip == ShowFxTip.ScaleOnlyX){
					if(show.Go.transform.localScale.x > 0){
						if(scaleFx < show.StartLocalScale.x){
							//调整数据
							changeSke = true;
						}
					}
				}
				if(show.GetFxTip != ShowFxTip.ScaleOnlyX
				   && show.GetFxTip != ShowFxTip.ScaleOnlyZ){
					if(show.Go.transform.localScale.z > 0){
						if(scaleFx < show.StartLocalScale.z){
							//调整数据
							changeSke = true;
						}
					}
				}

				if(changeSke){
					float value = scaleFx;
					
					if(show.GetFxTip == ShowFxTip.Scale){
						//防止出错
						value = 0;
						show.Go.transform.localScale = new Vector3(value,value,value);
					}
				
					//小于最小值的情况
					if(value <= 0){
						value = 0;
						show.Show = false;
					}
				
					if(show.UnitActive){
						show.UnitActive = false;
					}
					
					if(show.GetFxTip == ShowFxTip.Scale){
						show.Go.transform.localScale = new Vector3(value,value,value);
					}
					
					if(show.GetFxTip == ShowFxTip.ScaleOnlyZ){
						show.Go.transform.localScale = new Vector3(show.StartLocalScale.x,
						                                           show.StartLocalScale.y,
						                                           value);
					}
					if(show.GetFxTip == ShowFxTip.ScaleOnlyX){
						show.Go.transform.localScale = new Vector3(value,
						                                           show.StartLocalScale.y,
						                                           show.StartLocalScale.z);
					}
				
				}//if changeSke
			}//if layer
		}//for
		
		//因为是从0开始扫描的,所以回到初始化
		if(notFindLayer){
			scaleFx = 0;
		}
		
		// Each layer restarts at (int)End, and stepping down to MIN_LAYER ends the hide.
		if(scaleFx <= 0){
			scaleFx = (int)MAX_STEP;
			layer = layer - 1;//修改循环层
			
			if(layer == MIN_LAYER){//最小层
				animShow = false;
				scaleFx = 0;
			}
		}//角色结束==0
	}//AnimationHide
	
	
	//显示光源
	bool ShowLight{
		// Enables or disables every Light under the block.
		set{
			Light[] lights = GetComponentsInChildren<Light>();
			foreach(Light item in lights){
				item.enabled = value;
			}
		}
	}//ShowLight
	
	
	/// <summary>
	/// Instant full show for a block that starts visible. Units go straight to start scale and
	/// become active, and layer and scaleFx are set to the values AnimationShow leaves behind, so a
	/// later hide runs as it would after an animated show.
	/// </summary>
	void ShowNoneAnimation(){
		for(int i = 0; i < listShow.Count; i++){
			IUnitMapShow unit = listShow[i];
			unit.UnitActive = true;
			unit.Show = true;
			unit.Go.transform.localScale = new Vector3(unit.StartLocalScale.x,unit.StartLocalScale.y,unit.StartLocalScale.z);
		}
		
		ShowLight = true;
		showTic = true;
		layer = ShowFxLayer.End;
		Scan();
		
		animShow = false;
		scaleFx = (int)MAX_STEP * 6;
		ActivateMove();
	}
	
	//the characters on this block start walking once its tiles are shown
	void ActivateMove(){
		foreach(Character c in GetComponentsInChildren<Character>()){ c.ActivateMove(); }
	}
}//MapBlock
