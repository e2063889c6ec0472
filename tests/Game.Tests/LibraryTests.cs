// The UI kits, tweens and networking stand-ins as the game drives them, with the Player's touch.
using System.Collections.Generic;
using System.IO;
using Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Headless;
using Xunit;

namespace Game.Tests {
    public class DragTarget : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
        public static readonly List<string> log = new List<string>();
        public void OnBeginDrag(PointerEventData e) { log.Add("begin"); }
        public void OnDrag(PointerEventData e) { log.Add("drag over " + Under()); }
        public void OnEndDrag(PointerEventData e) { log.Add("end over " + Under()); }
        static string Under() {
            List<RaycastResult> hits = new List<RaycastResult>();
            EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current), hits);
            return hits.Count > 0 ? hits[0].gameObject.name : "nothing";
        }
    }

    public class Networked : Photon.MonoBehaviour {
        public int received;
        [PunRPC] void RemoteAdd(int amount) { received += amount; }
    }

    public class LibraryTests {
        readonly HeadlessPlayer _player = new HeadlessPlayer(null, TextWriter.Null);

        public LibraryTests() { DragTarget.log.Clear(); }

        [Fact]
        public void ATapOnAnNguiButtonRunsItsOnClick() {
            UIButton button = new GameObject("Play", typeof(BoxCollider)).AddComponent<UIButton>();
            int clicks = 0;
            EventDelegate.Add(button.onClick, new EventDelegate(() => clicks++));
            _player.Execute("tap Play");
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void ADragReachesTheUguiHandlersWithTheTargetUnderThePointer() {
            GameObject canvas = new GameObject("Canvas", typeof(Canvas));
            GameObject card = new GameObject("Card", typeof(RectTransform));
            card.transform.SetParent(canvas.transform, false);
            card.AddComponent<DragTarget>();
            GameObject lane = new GameObject("Lane", typeof(RectTransform));
            lane.transform.SetParent(canvas.transform, false);
            _player.Execute("drag Card Lane");
            Assert.Equal(new[] { "begin", "drag over Lane", "end over Lane" }, DragTarget.log);
        }

        [Fact]
        public void TweensReachTheirEndValuesAndCallBackOnce() {
            GameObject go = new GameObject("banner");
            int goDone = 0, nguiDone = 0;
            Go.to(go.transform, 1f, new GoTweenConfig().localPosition(new Vector3(4, 0, 0)).setDelay(0.5f).onComplete(t => goDone++));
            TweenScale scale = TweenScale.Begin<TweenScale>(go, 0.5f);
            scale.from = Vector3.one;
            scale.to = Vector3.one * 2f;
            EventDelegate.Add(scale.onFinished, new EventDelegate(() => nguiDone++));
            Engine.Run(1f);
            Assert.Equal(Vector3.one * 2f, go.transform.localScale);
            Assert.Equal(1, nguiDone);
            Assert.Equal(0, goDone);
            Engine.Run(1f);
            Assert.Equal(new Vector3(4, 0, 0), go.transform.localPosition);
            Assert.Equal(1, goDone);
        }

        [Fact]
        public void AnRpcRunsThePunRpcMethodForAllButNotForOthers() {
            GameObject go = new GameObject("net", typeof(PhotonView));
            Networked n = go.AddComponent<Networked>();
            n.photonView.RPC("RemoteAdd", PhotonTargets.All, 3);
            n.photonView.RPC("RemoteAdd", PhotonTargets.Others, 5);
            Assert.Equal(3, n.received);
        }
    }
}
