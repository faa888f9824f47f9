/*
 * Application-facing contract for the backend: activities and their media, field tests with their
 * component tests, comments, goal results, pros and cons and attribute values, and also account,
 * feedback, news feed and equipment calls. Many members return bool or a nullable Guid instead of
 * a DTO. Only some of them accept a CancellationToken, and where one is accepted it is optional.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvsaTra.Api.Models;
using EvsaTra.Api.Models.Feed;
using EvsaTra.Api.Models.Image;

namespace EvsaTra.Api
{
    public interface IEvsaTraClient
    {
        Uri BaseUri { get; }
        /// <summary>
        /// RestPicture carries the activity id in Acid together with the picture bytes and the
        /// photo metadata.
        /// </summary>
        Task<bool> PushActivityMediaAsync(RestPicture wrapper, CancellationToken ct = default(CancellationToken));
        Task<ActivityDto> GetActivityAsync(string activityId, CancellationToken ct = default(CancellationToken));
        /// <summary>
        /// Takes the same ImportActivityV3Dto that swaggerClient.CreateActivityAsync posts, and
        /// likewise returns a string.
        /// </summary>
        Task<string> PushActivityAsync(ImportActivityV3Dto importActivity, CancellationToken ct = default(CancellationToken));
        Task<List<ActivityDto>> SyncActivitiesAsync(SyncActivityDto sync, CancellationToken ct = default(CancellationToken));
        Task<List<FieldTestDto>> GetFieldTestListAsync();
        Task<List<ComponentAttributeDto>> GetComponentAttributeListAsync();
        Task<List<ComponentTypeDto>> GetComponentsListAsync();
        Task<ComponentTestDto> CreateComponentTest(ComponentTestCreateDto componentTest);
        Task<bool> UpdateComponentTest(ComponentTestUpdateDto dto);
        Task<FieldTestDto> GetFieldTestAsync(Guid id);
        Task<List<FieldTestMediaDto>> GetFieldTestMediaListAsync(Guid fieldTestId);
        /// <summary>
        /// Takes raw bytes, a file name and a content type, the three pieces that
        /// swaggerClient.AddMediaToTestAsync expects inside a FileParameter.
        /// </summary>
        Task<FieldTestMediaDto> UploadFieldTestMedia(Guid fieldTestId, Guid componentId, byte[] bytes, string filename, string contentType);
        Task<List<ComponentTestCommentDto>> GetCommentListAsync(Guid fieldTestId);
        Task<ComponentTestCommentDto> AddCommentAsync(Guid fieldTestId, ComponentTestCommentCreateDto comment);
        Task<bool> DeleteCommentAsync(Guid fieldTestId, Guid itemId);
        /// <summary>
        /// Several field-test calls take fieldTestId and componentId next to a DTO that may already
        /// carry ids of its own, such as TestGoalResultUpdateDto.Id.
        /// </summary>
        Task<bool> UpdateTestCaseResult(Guid fieldTestId, Guid componentId, TestGoalResultUpdateDto testCaseUpdate);
        Task<TestGoalResultDto> CreateTestCaseResult(Guid fieldTestId, Guid componentTestId, TestGoalResultCreateDto testCaseCreateDto);
        /// <summary>
        /// Guid? leaves room for returning no id, whereas swaggerClient.CreateProConAsync returns a
        /// plain Guid.
        /// </summary>
        Task<Guid?> AddProCon(ProConCreateDto proConItem);
        Task<bool> UpdateProCon(ProConUpdateDto proConItem);
        Task<AttributeValueDto> AddDetailOrCustomization(Guid fieldTestId, Guid componentId, AttributeValueCreateDto attributeValue);
        Task<bool> UpdateDetailOrCustomization(Guid fieldTestId, Guid componentId, AttributeValueUpdateDto attributeValue);
        Task<Guid?> CreateFieldTest(FieldTestCreateDto createDto, CancellationToken ct = default(CancellationToken));
        /// <summary>
        /// Looks up a field test by its ShortId instead of its Guid.
        /// </summary>
        Task<FieldTestDto> GetFieldTestByShortIdAsync(string shortId, CancellationToken ct = default(CancellationToken));
        Task<bool> JoinFieldTest(Guid fieldTestId, CancellationToken ct = default(CancellationToken));
        Task<List<EquipmentDto>> GetFieldTestEquipments(CancellationToken ct = default(CancellationToken));
        Task<bool> DeleteAccount();
        Task<bool> PostFeedbackAsync(UserFeedback userFeedback, CancellationToken cancellationToken = default(CancellationToken));
        Task<bool> RegisterAsync(UserRegisterDto userRegister, CancellationToken cancellationToken = default(CancellationToken));
        Task<UserInfoDto> GetUserInfoAsync(CancellationToken cancellationToken = default(CancellationToken));
        Task<UserInfoDto> UpdateProfileAsync(UserUpdateDto userUpdate, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Has the same startIndex and counter parameters as IEvsatraRestApi.GetNewsFeedAsync.
        /// </summary>
        Task<Feed[]> GetNewsFeedAsync(int startIndex, int counter, CancellationToken cancellationToken = default(CancellationToken));
        Task<List<EquipmentStatisticsDto>> GetEquipmentsStatisticsAsync(CancellationToken cancellationToken = default(CancellationToken));
        Task<string[]> GetCookiesAsync(CancellationToken cancellationToken = default(CancellationToken));
        Task<List<EquipmentDto>> GetEquipmentsAsync(CancellationToken cancellationToken = default(CancellationToken));
    }
}
