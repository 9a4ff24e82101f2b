/*
 * Drives a zoom-and-drag view of a character's body. LateUpdate calls Apply each frame, which
 * projects the spine and neck bones to the screen and derives three close-up positions. OnGUI
 * routes mouse or touch input: a press is raycast from the UI camera to decide whether the UI or
 * the scene owns input, and a double click or double tap tweens this GameObject to the head, chest
 * or lower-body position picked by the tap height, or back again. While NEAR, vertical drags move
 * the scene camera between bounds and horizontal drags turn the character. cameraState, curControl
 * and curMouse are static, so every instance shares them.
 */
using UnityEngine;

public class CameraOrbit : MonoBehaviour
{
	/// <summary>
	/// 场景摄像头
	/// </summary>
	public Camera sceneCamera;
	/// <summary>
	/// ui摄像机
	/// </summary>
	public Camera _uiCamera;
	/// <summary>
	/// 场景视角讲
	/// </summary>
	public FingerGestures finger;
	/// <summary>
	/// TBOrbit 挂载在相机上，推荐鼠标控制
	/// </summary>
	private TBOrbit tbo;
	/// <summary>
	/// 人物骨骼上的信息
	/// </summary>
	public	HumanHip	humanhip;
	/// <summary>
	/// 当前的人物
	/// </summary>
	private GameObject curHuman;
	/// <summary>
	/// 腰部骨骼对象
	/// </summary>
	private Transform tran1;
	/// <summary>
	/// 胸部骨骼对象
	/// </summary>
	private Transform tran2;
	/// <summary>
	/// 腰部骨骼名称
	/// </summary>
	private string limitPoint1 = "Bip001 Spine";
	/// <summary>
	/// 胸部骨骼名称
	/// </summary>
	private string limitPoint2 = "Bip001 Neck";
	/// <summary>
	/// 骨骼腰部转屏幕坐标
	/// </summary>
	private Vector3 limitScreenPos1;
	/// <summary>
	/// 骨骼胸部转屏幕坐标
	/// </summary>
	private Vector3 limitScreenPos2;
	/// <summary>
	/// 镜头高度：头
	/// </summary>
	public float headOff = 0.6f;
	/// <summary>
	/// 镜头高度：胸部
	/// </summary>
	public float xiongOff = 0.6f;
	/// <summary>
	/// 镜头高度：下身
	/// </summary>
	public float xiashengOff = 1f;

	/// <summary>
	/// 特殊高度 比上面三种高度更小
	/// </summary>
	public float headOffHeight = 0.06f;
	/// <summary>
	/// xiongOffHeight is added to the spine height for xiongPos; xiashengOffHeight is subtracted
	/// from it for xiashengPos and, scaled by 0.8, also sets how far below xiashengPos the camera
	/// may be dragged in NearControl.
	/// </summary>
	public float xiongOffHeight = 0.08f;
	public float xiashengOffHeight = 0.5f;

	/// <summary>
	/// 目标高度
	/// </summary>
	private Vector3 headPos;
	private Vector3 xiongPos;
	private Vector3 xiashengPos;
	/// <summary>
	/// 移动时间
	/// </summary>
	public float moveTime = 0.5f;
	/// <summary>
	/// 原始摄像机位置
	/// </summary>
	private Vector3 cameraPos;
	/// <summary>
	/// 摄像机角度 y轴
	/// </summary>
	private float _increment=0f;
	/// <summary>
	/// 摄像机角度 X轴
	/// </summary>
	private float _incrementX=0f;
	/// <summary>
	/// 是否处于双击拉近状态
	/// </summary>
	private bool isDoubleClick;
	/// <summary>
	/// 双击时的屏幕Y坐标
	/// </summary>
	private float screenY;
	private Ray ray;
	private RaycastHit rayHit;

	/// <summary>
	/// NEARING and FARING hold while a tween runs, and Oncomplete turns them into NEAR and FAR;
	/// NULL is not assigned in this class.
	/// </summary>
	public enum CAMERASTATE
	{
		NEAR,
		FAR,
		NEARING,
		FARING,
		NULL
    }
	/// <summary>
	/// 当前相机状态
	/// </summary>
	public static CAMERASTATE cameraState = CAMERASTATE.FAR;

	public enum CONTROL
	{
		UI,
		SCENE,
		NULL
	}
	/// <summary>
	/// 当前相机控制的对象
	/// </summary>
	public static CONTROL curControl = CONTROL.SCENE;
	/// <summary>
	/// Set by NearChangeState while zoomed in; once it is UI, NearControl neither turns the
	/// character nor moves the camera until a press hits layer 10.
	/// </summary>
	enum NearState
	{
		NULL,
		SECEN,
		UI
	}
	NearState CurNear=NearState.NULL;

	void Start ()
	{
		if (!sceneCamera)
		{
			return;
		}
		Init ();
        // Computes the targets once now so they exist before the first OnGUI event, which can come
        // before the first LateUpdate.
        Apply();
	}
	void Init()
	{
		//判断是否有人物
		GameObject goTran1 = GameObject.Find (limitPoint1);
		
		// If the spine bone is not found, tran1 and tran2 stay null and Apply does nothing until
		// InitHumanBone supplies them.
		if(null!=goTran1)
		{
			if(null == tran1)
			{
				tran1 = goTran1.transform;
			}
			if(null == tran2)
			{
				tran2 = GameObject.Find(limitPoint2).transform;
			}
			
			// Takes the character root to be the spine bone's third ancestor, so the spine must
			// sit that deep in the hierarchy.
			curHuman = tran1.parent.parent.parent.gameObject;
		}
		// DoubleFar returns to cameraPos; DoubleNear overwrites it with the position at each
		// zoom-in.
		cameraPos = sceneCamera.transform.position;
		tbo = sceneCamera.GetComponent<TBOrbit>();
		
		cameraState = CAMERASTATE.FAR;
	}
	private enum DRAGDIRECT
	{
		UP=0,
		DOWN=1
	}
	private DRAGDIRECT dragDirect = DRAGDIRECT.DOWN;

	/// <summary>
	/// 初始化骨骼
	/// </summary>
	public void InitHumanBone()
	{
		// Both keys must be present in hipBoneDic, since the indexer throws KeyNotFoundException
		// otherwise; any bones and character found by Init are replaced.
		tran1 = HumanHip.instance.hipBoneDic [limitPoint1];
		tran2 = HumanHip.instance.hipBoneDic [limitPoint2];
		curHuman = HumanUserControlInfo.humanObj;
	}
	void Apply()
	{
		if(null == tran1 || null == tran2)
		{
			return;
		}
		// Screen y counts from the bottom; DoubleNear compares the tap height against these two
		// values.
		limitScreenPos1 = sceneCamera.WorldToScreenPoint (tran1.position);
		limitScreenPos2 = sceneCamera.WorldToScreenPoint (tran2.position);
		// Each target takes its x and z from the camera's backward direction scaled by the offset,
		// and its y from a bone height plus the extra offset. Example: forward (0,0,1), headOff
		// 0.6, neck at y 1.5 and headOffHeight 0.06 give headPos (0, 1.56, -0.6).
		headPos = -sceneCamera.transform.forward*headOff+new Vector3(0,tran2.position.y+headOffHeight,0);
		xiongPos = -sceneCamera.transform.forward*xiongOff+new Vector3(0,tran1.position.y+xiongOffHeight,0);
		xiashengPos =-sceneCamera.transform.forward*xiashengOff+new Vector3(0,tran1.position.y-xiashengOffHeight,0);

		if (cameraState == CAMERASTATE.NEAR)
		{
			// NearControl subtracts the increment from the camera height, so a negative increment
			// means moving up; at zero the previous direction is kept.
			if(_increment <0)
			{
				dragDirect=DRAGDIRECT.UP;
			}
			else if(_increment >0 )
			{
				dragDirect=DRAGDIRECT.DOWN;
			}
			NearControl(_increment);
		}

	}
	void OnGUI()
	{
		//windows 还是 unityEditor
		if (Application.platform == RuntimePlatform.WindowsEditor|| Application.platform == RuntimePlatform.WindowsPlayer) {
			// OnGUI can run several times per frame, once per GUI event; other platforms get no
			// input handling at all.
			WindowsOrEditorControl();
		}
		//移动平台
		else if(Application.platform == RuntimePlatform.Android||Application.platform == RuntimePlatform.IPhonePlayer)
		{
			MobileControl();
		}
	}
	public static CONTROLMOUSE curMouse;
	/// <summary>
	/// windows、editorPlatform
	/// </summary>
	void WindowsOrEditorControl()
	{
		Event _event = Event.current;
		
		if (_event.isMouse)
		{
			// A press decides between UI and scene only in FAR or NULL; once near, NearControl does
			// its own check.
			if(cameraState != CAMERASTATE.FARING && cameraState != CAMERASTATE.NEAR && cameraState != CAMERASTATE.NEARING)
			{
				WindowsCheck();
			}
			if(curControl == CONTROL.NULL || curControl == CONTROL.UI)
			{
				return;
			}
			if(_event.type == EventType.mouseDown)
			{
				
				if(_event.clickCount == 2 )
				{
					// A double click during a tween is ignored before isDoubleClick flips, so the
					// near/far toggle stays in step with the camera.
					if(cameraState == CAMERASTATE.FARING|| cameraState == CAMERASTATE.NEARING)
						return;

					// Event.mousePosition counts y from the top, unlike the projected bone
					// positions, so it is flipped before the comparison.
					screenY =  Screen.height - _event.mousePosition.y;
					if(!isDoubleClick)
					{
						DoubleNear();
					}
					else if(isDoubleClick)
					{
						DoubleFar();
					}
					isDoubleClick =!isDoubleClick;
					curMouse = CONTROLMOUSE.DOUBEL;
				}
						
			}
			
			if (_event.type == EventType.mouseDrag)
			{
				// Mouse Y is scaled small because NearControl applies it as a height in world
				// units; Mouse X is scaled large because it becomes a rotation angle in degrees.
				_increment =   Input.GetAxis ("Mouse Y") * Time.deltaTime*0.5f;
				_incrementX =   Input.GetAxis ("Mouse X") * Time.deltaTime*200f;

				curMouse = CONTROLMOUSE.MOVE;
			}
			if(_event.type==EventType.mouseUp)
			{
				// Clearing the increments on release stops Apply from repeating the last drag
				// every frame.
				_increment =0;
				_incrementX=0;
			}
			
		}
		
	}
	/// <summary>
	/// Mobile control.
	/// </summary>
	void MobileControl()
	{
		if(Input.touchCount == 1)
		{
			if(cameraState != CAMERASTATE.FARING &&  cameraState!=CAMERASTATE.NEAR &&cameraState != CAMERASTATE.NEARING)
			{
				MobileCheck();	
			}
			if(curControl == CONTROL.NULL || curControl == CONTROL.UI)
			{
				return;
			}
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				if(Input.GetTouch(0).tapCount == 2)
				{
					if(cameraState == CAMERASTATE.FARING|| cameraState == CAMERASTATE.NEARING)
						return;
					
					// Touch positions already count y from the bottom, so no flip is needed.
					screenY = Input.GetTouch(0).position.y;
					if(!isDoubleClick)
					{
						DoubleNear();
					}
					else if(isDoubleClick )
					{
						DoubleFar();
					}
					isDoubleClick =!isDoubleClick;
					curMouse = CONTROLMOUSE.DOUBEL;		
				}
			}
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				_increment =   Input.GetAxis ("Mouse Y") * Time.deltaTime*0.5f;
				_incrementX =   Input.GetAxis ("Mouse X") * Time.deltaTime*200f;
				curMouse = CONTROLMOUSE.MOVE;
			}
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				_increment =0;
				_incrementX=0;
			}
			
		}
	}

	void LateUpdate()
	{
		Apply();
	}
	/// <summary>
	/// 双击放大
	/// </summary>
	void DoubleNear()
	{
		// Orbit input is turned off while zoomed in; Oncomplete turns it back on only after
		// returning to FAR.
		cameraPos=sceneCamera.transform.position;
		SetSceneControl(false);
		cameraState = CAMERASTATE.NEARING;
		// Example: with the neck projected at 600 and the spine at 400, a tap at 500 picks
		// xiongPos, 650 picks headPos and 300 picks xiashengPos.
		if(screenY >= limitScreenPos2.y)
		{
			MovePos(headPos,moveTime);
		}
		else if(screenY >= limitScreenPos1.y &&screenY < limitScreenPos2.y)
		{
			MovePos(xiongPos,moveTime);
		}
		else if(screenY < limitScreenPos1.y)
		{
			MovePos(xiashengPos,moveTime);
		}
		
	}
	/// <summary>
	/// 双击回来
	/// </summary>
	void DoubleFar()
	{
		cameraState = CAMERASTATE.FARING;
		MovePos (cameraPos,moveTime);
	}

	void MovePos(Vector3 _pos,float _time)
	{
		// iTween moves this GameObject with ease-out and then calls Oncomplete by name, so that
		// string must match the method name.
		iTween.MoveTo(this.gameObject,iTween.Hash("position",_pos,"time",_time,"looktime",_time,"easetype",iTween.EaseType.easeOutQuint,"oncomplete","Oncomplete"));
	}
	void Oncomplete()
	{
		if(cameraState == CAMERASTATE.NEARING)
		{
			cameraState = CAMERASTATE.NEAR;
		}
		else if(cameraState == CAMERASTATE.FARING)
		{
			cameraState = CAMERASTATE.FAR;
			SetSceneControl(true);
		}
	}

	/// <summary>
	/// 鼠标鼠标按动乊后相机拉近乊后的控制
	/// </summary>
	void NearControl(float increment)
	{
		// Each check acts only on its own platform, and it polls Input because this runs from
		// LateUpdate, not from a GUI event.
		WindowsNearCheck();
		MobileNearCheck();
		if(CurNear == NearState.UI)
			return;
		curHuman.transform.Rotate (-Vector3.up*_incrementX,Space.World);
		// At a bound the direction is flipped and this frame's move is skipped; because Apply
		// resets dragDirect from the increment each frame, a drag that keeps pushing past a bound
		// is held there. Example: with a level camera, spine at y 1.0 and xiashengOffHeight 0.5,
		// xiashengPos.y is 0.5 and the lower bound is 0.1.
		if (dragDirect == DRAGDIRECT.DOWN)
		{
			if(sceneCamera.transform.position.y < xiashengPos.y-xiashengOffHeight*0.8f)
			{
				dragDirect = DRAGDIRECT.UP;
				return;
			}
		}
		if (dragDirect == DRAGDIRECT.UP)
		{
			if(sceneCamera.transform.position.y > headPos.y)
			{
				dragDirect = DRAGDIRECT.DOWN;
				return;
			}
		}
		sceneCamera.transform.position -= new Vector3(0,increment,0);
	}

	

	/// <summary>
	/// windows平台之前得检测，
	/// </summary>
	void WindowsCheck()
	{
		Event _event = Event.current;
		if(null == _uiCamera)
			return;
		
		if(_event.type == EventType.mouseDown)
		{
			ray = _uiCamera.ScreenPointToRay (Input.mousePosition);
			// Casts up to 100 units from the UI camera; a miss leaves curControl as it was.
			if(Physics.Raycast(ray,out rayHit,100))
			{

				ChangeState(rayHit.collider.gameObject);
			}
			if(_event.clickCount == 2)
			{
				curMouse = CONTROLMOUSE.DOUBEL;
			}
			else
			{
				curMouse = CONTROLMOUSE.ONE;
			}
		}
		else if (_event.type == EventType.mouseDrag)
		{
			curMouse = CONTROLMOUSE.MOVE;
		}
		
	}
	/// <summary>
	///  mobile windows平台之前得检测，
	/// </summary>
	void MobileCheck()
	{
		if(null == _uiCamera)
			return;
		if(Input.GetTouch(0).phase == TouchPhase.Began)
		{
			ray = _uiCamera.ScreenPointToRay (Input.GetTouch(0).position);
			if(Physics.Raycast(ray,out rayHit,100))
			{
				ChangeState(rayHit.collider.gameObject);
			}
			if(Input.GetTouch(0).tapCount == 2)
			{
				curMouse = CONTROLMOUSE.DOUBEL;
			}
			else
			{
				curMouse = CONTROLMOUSE.ONE;
			}
		}
		else if (Input.GetTouch(0).phase ==TouchPhase.Moved)
		{
			curMouse = CONTROLMOUSE.MOVE;
		}
	}
	/// <summary>
	/// Only stored in the static curMouse here: ONE for a single press, DOUBEL for a double, MOVE
	/// for a drag.
	/// </summary>
	public enum CONTROLMOUSE
	{
		ONE,DOUBEL,MOVE,
	}
	/// <summary>
	/// 改变控制状态
	/// </summary>
	void ChangeState(GameObject go)
	{
		// A hit on layer 5 or 8 gives input to the UI and turns off orbit control, and layer 10
		// gives it back to the scene; any other layer changes nothing.
		if(go.layer == 5 || go.layer == 8)
		{
			curControl = CONTROL.UI;
			// The object named ClothSizeInfo still turns off scene control, but it sets NULL.
			if(go.name=="ClothSizeInfo")
			{
				curControl = CONTROL.NULL;
			}
			SetSceneControl(false);
		}
		else if(go.layer == 10)
		{
			curControl = CONTROL.SCENE;
			SetSceneControl(true);
		}
		print ("点击状态:"+curControl);
	}
	/// <summary>
	/// 设置相机控制器状态
	/// </summary>
	void SetSceneControl(bool op)
	{
		//op:true开启控制视角，false关闭控制视角
		tbo.enabled = op;
		// Relies on tbo having been set by Init; the FingerGestures object is switched on and off
		// together with it.
		finger.gameObject.SetActive (op);
	}
	/// <summary>
	/// 在最近视角时,检测位置和UGUI
	/// </summary>
	void WindowsNearCheck()
	{
		// Runs in the Windows editor and player, as OnGUI's platform check does.
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			if(null == _uiCamera)
				return;
			if(Input.GetMouseButtonDown(0))
			{
				ray = _uiCamera.ScreenPointToRay (Input.mousePosition);
				if(Physics.Raycast(ray,out rayHit,100))
				{
					
					NearChangeState(rayHit.collider.gameObject);
				}
			}
		}
	}

	void MobileNearCheck()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) 
		{
			if(null == _uiCamera)
				return;
			if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
			
				ray = _uiCamera.ScreenPointToRay (Input.GetTouch(0).position);
				if(Physics.Raycast(ray,out rayHit,100))
				{
					
					NearChangeState(rayHit.collider.gameObject);
				}
			}
		}
	}
		void NearChangeState(GameObject go)
	{
		// Uses the same layer rules as ChangeState, but changes only CurNear; curControl and orbit
		// control stay as they were.
		if(go.layer == 5 || go.layer == 8)
		{
			CurNear=NearState.UI;
		}
		else if(go.layer == 10)
		{
			CurNear = NearState.SECEN;
		}
	}
}
