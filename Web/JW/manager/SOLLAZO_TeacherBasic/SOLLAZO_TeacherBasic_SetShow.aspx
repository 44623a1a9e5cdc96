<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_TeacherBasic_SOLLAZO_TeacherBasic_SetShow" %>
