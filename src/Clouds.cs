/*
 * Spawns and recycles cloud objects on a layer. SpawnStartClouds stacks clouds upward from y 300.
 * Each ForceUpdate places the layer at the camera position times parallaxValue, which with 0 keeps
 * it at the origin. Any cloud more than 700 * cameraScale left of the camera is moved 1400 units
 * right. Both SetCamera and SetLayer must be called first, because camera and layer are used
 * without checks.
 */
using System.Collections.Generic;
using UnityEngine;

public class Clouds : EmptyUpdatable {
    Camera camera;
    Transform layer;
    List<CloudController> clouds = new List<CloudController>();
    float cameraScale = 1;
    const float parallaxValue = 0;

    public List<CloudController> GetClouds()
    {
        return clouds;
    }

    public void SetCameraScale(float scale)
    {
        cameraScale = scale;
    }

    public void SpawnStartClouds() {
        float posY = 300;
        float posX = 0;
        float lastPosX = 0;
        // The loop ends after 100 clouds or once y passes 3500; with steps of 350 to 600 from 300,
        // that is at most about ten clouds.
        for (int i = 0; i < 100; i++) {
            CreateCloud(new Vector3(posX, posY, Constants.CLOUD_Z));
            posY += Random.Range(350f, 600f);
            // The x position is redrawn until it is at least 300 units from the previous cloud, so
            // neighbouring clouds don't line up vertically.
            do {
                posX = Random.Range(-1000f, 1000f) * 1.2f;
            } while (Mathf.Abs(lastPosX - posX) < 300);
            lastPosX = posX;
            if (posY > 3500) break;
        }
    }

    public override void ForceUpdate(float dt) {
        base.ForceUpdate(dt);
        layer.transform.localPosition = new Vector3(camera.transform.localPosition.x, camera.transform.localPosition.y) * parallaxValue;
        foreach (CloudController cloud in clouds) {
            // A cloud's position relative to the camera includes its parent's offset; e.g. with
            // cameraScale 1, a cloud at -710 relative to the camera is moved right by 1400.
            if (cloud.transform.localPosition.x + cloud.transform.parent.localPosition.x - camera.transform.localPosition.x < -700 * cameraScale) {
                cloud.transform.Translate(1400, 0, 0);   
            }
        }
    }

    public void SetCamera(Camera camera) {
        this.camera = camera;
    }

    public void SetLayer(Transform layer) {
        this.layer = layer;
    }

    void CreateCloud(Vector3 pos) {
        CloudController cloud = DNUtils.CreateResource("cloud", PlayState.GetInstance()).GetComponent<CloudController>();
        cloud.transform.SetParent(layer);
        cloud.transform.localPosition = pos;
        clouds.Add(cloud);
    }
}
