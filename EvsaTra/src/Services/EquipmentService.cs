/*
 * Keeps the local equipment store in step with the server and reads from it. SyncEquipments
 * fetches equipment (plus field-test equipment for field testers), removes duplicate ids, writes
 * the result through DataAccess and starts a background image preload. GetAllEquipmentsAsync syncs
 * first when the store is empty or the device is online, then reads the store. The selected
 * equipment lives in the app state service. preloadTask and preloadLock are shared so that only
 * one preload runs at a time.
 */
using AutoMapper;
using FFImageLoading;
using Microsoft.Extensions.Logging;
using MoreLinq;
using EvsaTra.Api;
using EvsaTra.Common;
using EvsaTra.Common.Converter;
using EvsaTra.Common.Persistence;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Core;
using EvsaTra.Core.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace EvsaTra.Services;

public class EquipmentService
{
    private readonly IMessagingCenter _messagingCenter;
    private readonly IEvsaTraClient _client;
    private readonly IAppStateService _appState;
    private readonly IImageService imageService;
    private readonly INetworkStatusService networkStatusService;
    private readonly IMapper mapper;
    private readonly IAuthService authService;
    private ILogger _logger;
    /// <summary>
    /// Holds the running image preload; it is read and replaced only under preloadLock.
    /// </summary>
    private Task preloadTask;
    private object preloadLock = new();


    [Preserve]
    public EquipmentService(
        IMessagingCenter messagingCenter,
        IEvsaTraClient client,
        IAppStateService appState,
        ILoggerFactory factory,
        IImageService imageService,
        INetworkStatusService networkStatusService,
        IMapper mapper,
        IAuthService authService)
    {
        // The factory is checked first because it is used right away to create the logger.
        if (factory == null)
        {
            throw new ArgumentNullException(nameof(factory));
        }
        _logger = factory.CreateLogger("EquipmentService");

        _messagingCenter = messagingCenter ?? throw new ArgumentNullException(nameof(messagingCenter));
        _client = client ?? throw new ArgumentNullException(nameof(client));
        _appState = appState ?? throw new ArgumentNullException(nameof(appState));
        this.imageService = imageService;
        this.networkStatusService = networkStatusService;
        this.mapper = mapper;
        this.authService = authService;
    }

    public async Task<bool> SyncEquipments()
    {
        // When offline, the method returns false without touching the local store.
        if (!networkStatusService.IsInternetConnectionAvailable)
        {
            return false;
        }

        try
        {
            // One 3-second token covers both requests, so the whole fetch must finish within 3
            // seconds. A timeout throws, is logged below, and the method returns false.
            using var source = new CancellationTokenSource(TimeSpan.FromSeconds(3));

            // A null response is treated as an empty list.
            var equipments = await _client.GetEquipmentsAsync(source.Token).ConfigureAwait(true) ?? new List<EquipmentDto>();

            if (authService.IsFieldTester())
            {
                var fieldTestEquipments = await _client.GetFieldTestEquipments(source.Token).ConfigureAwait(true) ?? new List<EquipmentDto>();
                equipments.AddRange(fieldTestEquipments);
            }

            // DistinctBy keeps the first item per Id, so regular equipment wins over a field-test
            // copy. For example, [A,B] plus [B,C] becomes [A,B,C], with B taken from the first
            // list.
            equipments = equipments.DistinctBy(x => x.Id).ToList();

            // An empty list skips the store write but still counts as a successful sync.
            if (equipments.Any())
            {
                var entities = mapper.Map<List<Equipment>>(equipments);

                var instance = await DataAccess.Instance;

                await instance.InsertEquipments(entities);
                // The preload is not awaited, so the sync returns while images are still loading.
                PreLoadEquipmentImages(entities);
            }

            return true;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error Synchronizing Equipments!");
        }

        return false;
    }

    private void PreLoadEquipmentImages(List<Equipment> equipments)
    {
        lock (preloadLock)
        {
            // A new preload starts only if none exists or the previous one has completed. A call
            // made while a preload is running is ignored, so the images of its list are not
            // preloaded by that call.
            if (preloadTask == null || (preloadTask?.IsCompleted ?? false))
            {
                preloadTask = Task.Run(() =>
                {
                    // Failures are counted per image, and only the last exception is kept, to be
                    // logged once after the loop.
                    var errorCount = 0;
                    Exception exception = null;
                    foreach (var equipment in equipments)
                    {
                        try
                        {
                            // Each image is requested with a 30-day cache duration.
                            imageService.LoadUrl(MediaUtil.GetAbsoluteUri(equipment.PictureRelUrl).AbsoluteUri, TimeSpan.FromDays(30))
                                .Preload();
                        }
                        catch (Exception preloadException)
                        {
                            errorCount++;
                            exception = preloadException;
                        }
                    }

                    if (errorCount > 0)
                    {
                        _logger.LogWarning(exception, "{errorCount} Error while preloading equipment image ", errorCount);
                    }
                });
            }
        }
    }

    public async Task<IEnumerable<Equipment>> GetAllEquipmentsAsync()
    {
        try
        {
            var instance = await DataAccess.Instance;

            var equipments = await instance.GetEquipments();

            // When online, every call tries the server. A failed sync returns false instead of
            // throwing, so the store is still read below.
            if (equipments.Count == 0 || networkStatusService.IsInternetConnectionAvailable)
            {
                await SyncEquipments().ConfigureAwait(false);
            }

            // The store is read again so that freshly synced rows are included.
            return await instance.GetEquipments();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error in GetAllEquipmentsAsync");
            throw;
        }

        return default;
    }

    public Equipment GetSelectedEquipment()
    {
        return _appState.AppState.SelectedEquipment;
    }

    public void SelectEquipment(Equipment equipment)
    {
        _appState.SetSelectedEquipment(equipment);
    }

    /// <summary>
    /// Reads only the local store; no sync is attempted.
    /// </summary>
    public async Task<Equipment> GetEquipment(string equipmentId)
    {
        var instance = await DataAccess.Instance;
        return await instance.GetEquipment(equipmentId);
    }

}
