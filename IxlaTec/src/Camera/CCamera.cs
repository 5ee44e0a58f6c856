/*
 * Turns the capture devices reported by the webcam library into camera device entries for callers
 * of ICamera. The two picture methods throw NotSupportedException on every call, so callers must
 * not route picture capture through this type.
 */
using CatenaLogic.Windows.Presentation.WebcamPlayer;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;

namespace IxlaTec.Camera
{
    public class CCamera : ICamera
    {
        public ObservableCollection<CComputerDevice> GetWebcams()
        {
            // A fresh collection is built on each call, so a machine with no cameras gets an empty
            // collection rather than null.
            var webcams = new ObservableCollection<CComputerDevice>();
            foreach (var item in CatenaLogic.Windows.Presentation.WebcamPlayer.CapDevice.DeviceMonikers)
            {
                // Ids follow enumeration order from zero, so they are only meaningful until the
                // device list changes.
                webcams.Add(new CComputerDevice() { Id = webcams.Count, Name = item.Name, ComputerDeviceType = EComputerDeviceType.CAM });
            }
            return webcams;
        }

        public DorsaLix.CContactPicture setPictureDataBase()
        {
            throw new NotSupportedException();
        }

        public Task<bool> TackePictureCliked()
        {
            throw new NotSupportedException();
        }
    }
}
