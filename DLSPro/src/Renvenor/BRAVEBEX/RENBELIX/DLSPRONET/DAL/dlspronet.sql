-- Schema of the stand-alone database dlspronet.db. DLSProDatabase runs it when the database
-- file is missing, then adds the default operator.

-- Roles: an administrator role is granted every permission; other roles only the permissions
-- listed for them in RolePermissions (by OperatorRoleHelper property name).
CREATE TABLE Roles (
    RoleID INTEGER PRIMARY KEY,
    Name TEXT NOT NULL UNIQUE,
    IsAdministrator INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE RolePermissions (
    RoleID INTEGER NOT NULL REFERENCES Roles(RoleID),
    Permission TEXT NOT NULL,
    PRIMARY KEY (RoleID, Permission)
);
INSERT INTO Roles (RoleID, Name, IsAdministrator) VALUES (1, 'Administrator', 1);
INSERT INTO Roles (RoleID, Name, IsAdministrator) VALUES (2, 'Operator', 0);
INSERT INTO RolePermissions (RoleID, Permission) VALUES (2, 'PackageDLS');
INSERT INTO RolePermissions (RoleID, Permission) VALUES (2, 'ManageAccounts');
INSERT INTO RolePermissions (RoleID, Permission) VALUES (2, 'AccountGroupMaintenance');
INSERT INTO RolePermissions (RoleID, Permission) VALUES (2, 'BulkProgramming');
INSERT INTO RolePermissions (RoleID, Permission) VALUES (2, 'ImportExport');

-- Operators. UserType: 0 normal user, 1 system user. PasswordHash holds salt and salted SHA-256
-- hash (PasswordHash.Create); PasswordExpires turns on expiry PasswordExpiryDays after
-- PasswordChanged. LanguageID is the LanguageID of a language file (1: English.lang).
CREATE TABLE Operators (
    OperatorID INTEGER PRIMARY KEY,
    UserName TEXT NOT NULL UNIQUE COLLATE NOCASE,
    PasswordHash TEXT NOT NULL,
    RoleID INTEGER NOT NULL REFERENCES Roles(RoleID),
    Locked INTEGER NOT NULL DEFAULT 0,
    PasswordExpires INTEGER NOT NULL DEFAULT 0,
    PasswordExpiryDays INTEGER NOT NULL DEFAULT 90,
    PasswordChanged DATETIME NOT NULL,
    LanguageID INTEGER NOT NULL DEFAULT 1,
    UserType INTEGER NOT NULL DEFAULT 0
);
-- Earlier passwords, so that a password is not used again.
CREATE TABLE PasswordHistory (
    OperatorID INTEGER NOT NULL REFERENCES Operators(OperatorID),
    PasswordHash TEXT NOT NULL
);

-- Open login sessions.
CREATE TABLE Sessions (
    SessionID TEXT PRIMARY KEY,
    OperatorID INTEGER NOT NULL REFERENCES Operators(OperatorID),
    MachineName TEXT NOT NULL,
    LoginTime DATETIME NOT NULL,
    LastSeen DATETIME NOT NULL
);

-- Preferences per operator; UserName '' holds the machine-wide ones.
CREATE TABLE Preferences (
    UserName TEXT NOT NULL COLLATE NOCASE,
    Name TEXT NOT NULL,
    Value TEXT,
    PRIMARY KEY (UserName, Name)
);
-- The quick launch panel shows until the operator turns it off in the options.
INSERT INTO Preferences (UserName, Name, Value) VALUES ('', 'quickLaunchVisible', 'True');

-- Settings shared by every operator (options pages).
CREATE TABLE LookupData (
    Name TEXT PRIMARY KEY,
    Value TEXT
);

-- Account groups form a tree under the root group (ParentID 0).
CREATE TABLE AccountGroups (
    GroupID INTEGER PRIMARY KEY,
    ParentID INTEGER NOT NULL DEFAULT 0,
    Name TEXT NOT NULL UNIQUE COLLATE NOCASE,
    Description TEXT
);
INSERT INTO AccountGroups (GroupID, ParentID, Name, Description) VALUES (1, 0, 'Accounts', 'All accounts');
CREATE TABLE Accounts (
    AccountID INTEGER PRIMARY KEY,
    Name TEXT NOT NULL UNIQUE COLLATE NOCASE,
    GroupID INTEGER REFERENCES AccountGroups(GroupID),
    Deleted INTEGER NOT NULL DEFAULT 0,
    Created DATETIME NOT NULL,
    Modified DATETIME NOT NULL,
    CreatedBy TEXT,
    ModifiedBy TEXT,
    Revision INTEGER NOT NULL DEFAULT 0,
    -- The operator who has the account open now, else NULL.
    OpenedBy TEXT
);
CREATE TABLE AccountContacts (
    AccountID INTEGER NOT NULL REFERENCES Accounts(AccountID),
    CustomerAccountName TEXT
);
-- The panels of an account, by the type, version and variant of their definition file.
CREATE TABLE AccountDevices (
    DeviceID INTEGER PRIMARY KEY,
    AccountID INTEGER NOT NULL REFERENCES Accounts(AccountID),
    DeviceType TEXT NOT NULL,
    DeviceVersion TEXT NOT NULL,
    DeviceVariant TEXT NOT NULL
);
-- Section text edited per panel type and option; a NULL Section clears the option's section.
CREATE TABLE SectionNumbers (
    DeviceType TEXT NOT NULL,
    OptionID TEXT NOT NULL,
    Section TEXT,
    PRIMARY KEY (DeviceType, OptionID)
);
-- Accounts each operator opened lately.
CREATE TABLE RecentAccounts (
    UserName TEXT NOT NULL COLLATE NOCASE,
    AccountID INTEGER NOT NULL REFERENCES Accounts(AccountID),
    Opened DATETIME NOT NULL,
    PRIMARY KEY (UserName, AccountID)
);

CREATE TABLE OpsLog (
    LogID INTEGER PRIMARY KEY,
    Time DATETIME NOT NULL,
    UserName TEXT,
    Category INTEGER NOT NULL,
    ObjectType INTEGER NOT NULL,
    ObjectID INTEGER NOT NULL,
    Level INTEGER NOT NULL,
    PhraseID INTEGER NOT NULL,
    Args TEXT
);

CREATE TABLE CommunicationJobs (
    JobID INTEGER PRIMARY KEY,
    AccountID INTEGER NOT NULL REFERENCES Accounts(AccountID),
    UserName TEXT,
    JobType TEXT NOT NULL,
    CurrentState INTEGER NOT NULL,
    ExceptionHappened INTEGER NOT NULL DEFAULT 0,
    Message TEXT,
    Created DATETIME NOT NULL,
    Updated DATETIME NOT NULL
);

-- Communications routing table: the communication device (its MCPH device name, e.g. COM1) that
-- serves an account; an account without a row may use any device.
CREATE TABLE CommunicationRouting (
    AccountID INTEGER PRIMARY KEY REFERENCES Accounts(AccountID),
    CommDevice TEXT NOT NULL
);
