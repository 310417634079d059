-- Input the notification service starts from (loaded by erp_branch.sql, after first-data.sql, which gives the
-- request types and the mail sender): mail templates and reminder settings of its loops.

-- The mail types the loops send (a type another first-data file already gives is kept).
INSERT INTO emailtemplatetype (emailtemplatetypecode, name, arabic_name, appmodulecode, iseditable) VALUES
    (3, 'Reply reminder of a correspondence', 'Reply reminder of a correspondence', 0, true),
    (18, 'Evaluation elements sent to the manager', 'Evaluation elements sent to the manager', 12, true),
    (19, 'Pending employee transaction', 'Pending employee transaction', 0, true),
    (124, 'Notice before the KPI period starts', 'Notice before the KPI period starts', 12, true),
    (125, 'Pending requests: first-level reminder', 'Pending requests: first-level reminder', 1, true),
    (126, 'Pending requests: up-level reminder', 'Pending requests: up-level reminder', 1, true),
    (461, 'Authority given to a user', 'Authority given to a user', 0, true),
    (578, 'Performance appraisal', 'Performance appraisal', 12, true)
ON CONFLICT (emailtemplatetypecode) DO NOTHING;

-- One default template a type; the bodies use the fields each loop fills (@Model.X).
INSERT INTO emailtemplate (name, arabic_name, emailtemplatetypecode, subject, body, isdefault) VALUES
    ('Reply reminder', 'Reply reminder', 3, 'Reply reminder',
     '<p>Correspondence @Model.TransactionEncode from @Model.ReleaseAuthority (@Model.PriorityDegree) waits for your reply: @Model.Subject</p>', true),
    ('Elements sent', 'Elements sent', 18, 'Evaluation elements to approve',
     '<p>@Model.EmployeeName sent the evaluation elements of @Model.EvaluationName (@Model.PeriodFromDate - @Model.PeriodToDate).</p>', true),
    ('Pending employee transaction', 'Pending employee transaction', 19, 'Pending employee transaction',
     '<p>The @Model.TransactionType of @Model.EmployeeName of @Model.TransactionDate (@Model.PriorityDegree) waits for you: @Model.Subject</p>', true),
    ('KPI period', 'KPI period', 124, 'The KPI period is about to start',
     '<p>@Model.EvaluationName @Model.PYear, @Model.PeriodName: KPIs from @Model.KPIFromDate to @Model.KPIToDate.</p>', true),
    ('First-level reminder', 'First-level reminder', 125, 'Requests pending on you',
     '<p>@Model.PendingCount @Model.RequestName request(s) have waited on you between @Model.PendingFromHourCount and @Model.PendingToHourCount hours.</p>', true),
    ('Up-level reminder', 'Up-level reminder', 126, 'Requests pending on your employees',
     '<p>@Model.PendingCount @Model.RequestName request(s) have waited on @Model.PendingOnEmployee for more than @Model.PendingFromHourCount hours.</p>', true),
    ('Authority given', 'Authority given', 461, 'You were given an authority',
     '<p>@Model.UserName, you hold the authority @Model.AuthorityName from @Model.StartDate.</p>', true),
    ('Performance appraisal', 'Performance appraisal', 578, 'Your performance appraisal is open',
     '<p>@Model.EvaluationName (@Model.PeriodFromDate - @Model.PeriodToDate) is open for you.</p>', true);

-- Reminder settings of the request types the reminders know (CommonEnum.RequestType): first-level reminders
-- at 9 and 13 o'clock for signatures waiting 24 to 72 hours, then to the approver's direct manager (user type 4)
-- after 72 hours; no auto-approval.
INSERT INTO wf_sendemailsetup (requesttypeid, autoapprovalrequest, flevelhoursrepeatreminder, flevelfromhourcount, fleveltohourcount,
                               toupleveluserafterhourcount, touplevelusertypecode)
SELECT requesttypeid, false, '9,13', 24, 72, 72, 4 FROM wf_requesttype
WHERE requesttypeid IN (2, 3, 4, 5, 6, 7, 8, 10, 12, 13, 14, 17, 20, 21, 22, 32, 64)
  AND NOT EXISTS (SELECT 1 FROM wf_sendemailsetup s WHERE s.requesttypeid = wf_requesttype.requesttypeid);

-- Correspondence reminders: the reply reminder every day after a 3-day reply period counted from the
-- export date; a pending employee transaction reminded after 2 days.
INSERT INTO configparameter (configkey, configvalue, name, arabic_name, configcategorycode, configtype, isvisible, orderno) VALUES
    ('ACTransactionReminderTimer', '2', 'Reply reminder: when', 'ACTransactionReminderTimer', 1, 1, true, 40),
    ('ACTransactionReminderDuration', '3', 'Reply reminder: reply period in days', 'ACTransactionReminderDuration', 1, 1, true, 41),
    ('ACCalculationOfReminderDuration', '1', 'Reply reminder: period counted from', 'ACCalculationOfReminderDuration', 1, 1, true, 42),
    ('ACEmpTransactionReminderDuration', '2', 'Employee transaction reminder: days', 'ACEmpTransactionReminderDuration', 1, 1, true, 43)
ON CONFLICT (configkey) DO NOTHING;


-- The notification kinds (NotificationTemplateType, the codes of NotificationTemplateTypeEnum) that the senders read:
-- each sends from the seeded sender to the employee (receiver type 1, Employee; To) with one plain template; none is
-- switched on for the service's loops (IsSend...Notifications stay false). The pay slip (14) names its month.
INSERT INTO notificationusertype (notificationusertypecode, name, arabic_name) VALUES
    (1, 'Employee', 'Employee'), (2, 'Direct manager', 'Direct manager'), (3, 'System', 'System')
ON CONFLICT (notificationusertypecode) DO NOTHING;
INSERT INTO notificationtemplatetype (notificationtemplatetypecode, name, arabic_name, senderhostname, senderport, sendername, senderfrom, senderusername)
SELECT c, n, n, '127.0.0.1', 25, 'ERP', 'erp@erp.localhost', 'erp@erp.localhost' FROM (VALUES
    (1, 'Not scanned in'), (2, 'Not scanned out'), (3, 'Late arrival'), (4, 'Early departure'),
    (5, 'Time permission request'), (6, 'New hiring employees'), (7, 'Hiring anniversary'), (8, 'Probation employees'),
    (9, 'Department changes'), (10, 'Resignation'), (11, 'Birthdays'), (12, 'Vacation transaction'),
    (13, 'Contract expiration'), (14, 'Monthly pay slip'), (15, 'Document expiration'), (16, 'Emirates ID expiration'),
    (17, 'Passport expiration'), (18, 'Visa expiration'), (19, 'Insurance expiration'), (20, 'Certificate expiration'),
    (21, 'Work permit expiration'), (22, 'Medical licence expiration'), (23, 'Labour card expiration'),
    (24, 'Women card expiration'), (25, 'Bank details expiration'), (26, 'Retirement'), (27, 'Reaching vacation day'),
    (28, 'Salary approval'), (29, 'Leave request rejection')
) v(c, n)
ON CONFLICT (notificationtemplatetypecode) DO NOTHING;
INSERT INTO notificationrecieverdetail (notificationtemplatetypecode, notificationusertypecode, recievertype)
SELECT t.notificationtemplatetypecode, 1, 1 FROM notificationtemplatetype t
WHERE NOT EXISTS (SELECT 1 FROM notificationrecieverdetail r WHERE r.notificationtemplatetypecode = t.notificationtemplatetypecode);
INSERT INTO notificationtemplate (name, arabic_name, notificationtemplatetypecode, subject, body, notificationbody, notificationbody_arabic, isdefault)
SELECT t.name, t.arabic_name, t.notificationtemplatetypecode, t.name,
       CASE WHEN t.notificationtemplatetypecode = 14 THEN '<p>@Model.EmployeeName, your pay slip of @Model.MonthNameEnglish @Model.Year is attached.</p>'
            ELSE '<p>' || t.name || '</p>' END, t.name, t.arabic_name, true
FROM notificationtemplatetype t
WHERE NOT EXISTS (SELECT 1 FROM notificationtemplate n WHERE n.notificationtemplatetypecode = t.notificationtemplatetypecode);
